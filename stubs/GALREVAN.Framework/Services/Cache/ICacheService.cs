// Stand-in for the maker's GALREVAN.Framework (not served by any registry): the cache the
// repositories read through.
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Services.Cache
{
    public interface ICacheService
    {
        /// <summary>
        /// Returns the cached value, or runs the factory and caches what it returns unless that is null.
        /// </summary>
        Task<T> GetOrCreate<T>(string key, Func<Task<T>> factory);

        void Remove(string key);
    }
}
