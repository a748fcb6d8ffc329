/*
 * Checks that the host's service provider maps each repository and service interface to its
 * concrete class. It also checks that the database context uses the host's connection string and
 * that the database file exists after the run.
 */
using GALREVAN.Dictionary.Business.SysParams;
using GALREVAN.Dictionary.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class WiringTests
    {
        [Fact]
        public async Task Registration_resolves_every_component_on_the_configured_database()
        {
            using var host = new DictionaryHost();

            // Call hands the provider to the lambda and awaits the task it returns.
            // Task.FromResult(0) is there because nothing in the lambda is asynchronous.
            await host.Call(sp =>
            {
                Assert.IsType<BankRepository>(sp.GetRequiredService<IBankRepository>());
                Assert.IsType<CarBrandRepository>(sp.GetRequiredService<ICarBrandRepository>());
                Assert.IsType<CountryRepository>(sp.GetRequiredService<ICountryRepository>());
                Assert.IsType<SysParamRepository>(sp.GetRequiredService<SysParams.ISysParamRepository>());
                Assert.IsType<SysParamCategoryRepository>(sp.GetRequiredService<SysParams.ISysParamCategoryRepository>());
                Assert.IsType<SysParamService>(sp.GetRequiredService<SysParams.ISysParamService>());
                Assert.Equal(host.ConnectionString, sp.GetRequiredService<DictionaryDbContext>().Database.GetConnectionString());
                return Task.FromResult(0);
            });
            // The database file is at host.DbPath once the components have been resolved.
            Assert.True(File.Exists(host.DbPath));
        }
    }
}
