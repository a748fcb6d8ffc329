// Stand-in for the maker's GALREVAN.Framework (not served by any registry): ICacheService on the
// process's IMemoryCache.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;

namespace GALREVAN.Framework.Services.Cache
{
    public class MemoryCacheService : ICacheService
    {
        private readonly IMemoryCache _memoryCache;

        public MemoryCacheService(IMemoryCache memoryCache)
        {
            _memoryCache = memoryCache;
        }

        public async Task<T> GetOrCreate<T>(string key, Func<Task<T>> factory)
        {
            if (_memoryCache.TryGetValue(key, out T value))
            {
                return value;
            }
            value = await factory();
            if (value != null)
            {
                _memoryCache.Set(key, value);
            }
            return value;
        }

        public void Remove(string key)
        {
            _memoryCache.Remove(key);
        }
    }
}
