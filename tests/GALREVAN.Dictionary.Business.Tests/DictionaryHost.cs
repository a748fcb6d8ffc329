/*
 * Gives each test its own database file and service provider, with typed shortcuts that resolve
 * one repository, the service or the context in a new scope per call. Dispose releases the
 * provider and SQLite's pooled connections before deleting the file.
 */
using GALREVAN.Dictionary.DB;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Dictionary.Business.Tests
{
    /// <summary>
    /// The library as a host wires it: RegisterDictionaryServiceComponents on a temporary SQLite
    /// file created with EnsureCreated(), and one DI scope for each call.
    /// </summary>
    public sealed class DictionaryHost : IDisposable
    {
        /// <summary>
        /// Each host gets a new file name, so tests never share rows; the N format writes the Guid
        /// as 32 hex digits with no hyphens.
        /// </summary>
        public readonly string DbPath = Path.Combine(Path.GetTempPath(), $"dictionary-{Guid.NewGuid():N}.db");
        private readonly ServiceProvider _provider;

        public DictionaryHost()
        {
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["DictionaryDbSettings:ConnectionString"] = ConnectionString })
                .Build();
            _provider = new ServiceCollection().RegisterDictionaryServiceComponents(configuration).BuildServiceProvider();
            // Blocks on schema creation because a constructor cannot await, so every shortcut
            // afterwards finds the tables.
            Call(sp => sp.GetRequiredService<DictionaryDbContext>().Database.EnsureCreatedAsync()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Already usable in the constructor, because the DbPath initializer runs before the
        /// constructor body.
        /// </summary>
        public string ConnectionString => $"Data Source={DbPath}";

        public async Task<T> Call<T>(Func<IServiceProvider, Task<T>> call)
        {
            // Awaiting within the using keeps the scope alive until the call's task completes.
            using var scope = _provider.CreateScope();
            return await call(scope.ServiceProvider);
        }

        public Task<T> Db<T>(Func<DictionaryDbContext, Task<T>> call) => Call(sp => call(sp.GetRequiredService<DictionaryDbContext>()));
        public Task<T> Banks<T>(Func<IBankRepository, Task<T>> call) => Call(sp => call(sp.GetRequiredService<IBankRepository>()));
        public Task<T> CarBrands<T>(Func<ICarBrandRepository, Task<T>> call) => Call(sp => call(sp.GetRequiredService<ICarBrandRepository>()));
        public Task<T> Countries<T>(Func<ICountryRepository, Task<T>> call) => Call(sp => call(sp.GetRequiredService<ICountryRepository>()));
        public Task<T> Categories<T>(Func<SysParams.ISysParamCategoryRepository, Task<T>> call) => Call(sp => call(sp.GetRequiredService<SysParams.ISysParamCategoryRepository>()));
        public Task<T> Params<T>(Func<SysParams.ISysParamRepository, Task<T>> call) => Call(sp => call(sp.GetRequiredService<SysParams.ISysParamRepository>()));
        public Task<T> Service<T>(Func<SysParams.ISysParamService, Task<T>> call) => Call(sp => call(sp.GetRequiredService<SysParams.ISysParamService>()));

        public void Dispose()
        {
            _provider.Dispose();
            // Closes pooled SQLite connections, which would otherwise keep the file open and could
            // make the delete fail.
            SqliteConnection.ClearAllPools();
            File.Delete(DbPath);
        }
    }
}
