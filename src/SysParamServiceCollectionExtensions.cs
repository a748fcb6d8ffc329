using GALREVAN.Dictionary.Business.SysParams;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Dictionary.SystemParameters.Business
{
    /// <summary>
    /// Register System Parameter Components to IoC Container
    /// </summary>
    public static class SysParamServiceCollectionExtensions
    {
        /// <summary>
        /// Register the system parameter repositories and service
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public static IServiceCollection RegisterSysParamServiceComponents(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddScoped<ISysParamRepository, SysParamRepository>();
            services.AddScoped<ISysParamCategoryRepository, SysParamCategoryRepository>();
            services.AddScoped<ISysParamService, SysParamService>();
            return services;
        }
    }
}
