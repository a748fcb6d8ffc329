/*
 * Wires the dictionary layer into dependency injection. Cache and system-parameter components are
 * registered first, and then a DbContext backed by SQLite is configured from the
 * DictionaryDbSettings configuration section. Finally, the bank, car brand and country
 * repositories are registered against their interfaces.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.Dictionary.SystemParameters.Business;
using GALREVAN.Dictionary.Business.Configs;
using GALREVAN.Dictionary.DB;
using GALREVAN.Framework.Cache.Integrations;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.Dictionary.Business;

/// <summary>
/// Register Core Components to IoC Container
/// </summary>
public static class DictionaryServiceCollectionExtensions
{
    /// <summary>
    /// Register all components
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    public static IServiceCollection RegisterDictionaryServiceComponents(this IServiceCollection services, IConfiguration configuration)
    {
        services.RegisterCacheComponents(configuration);
        services.RegisterSysParamServiceComponents(configuration);

        // The section is bound once, at registration time, so connection-string changes made later
        // are not seen by this lambda.
        var dbSettings = configuration.GetSection(nameof(DictionaryDbSettings)).Get<DictionaryDbSettings>();
        services.AddDbContext<DictionaryDbContext>(options => options.UseSqlite(dbSettings.ConnectionString));
        // Scoped lifetime gives one repository per scope, matching the scoped default that
        // AddDbContext uses for the context the repositories depend on.
        services.AddScoped<IBankRepository, BankRepository>();
        services.AddScoped<ICarBrandRepository, CarBrandRepository>();
        services.AddScoped<ICountryRepository, CountryRepository>();

        return services;
    }
}
