/*
 * Runs the dictionary library against a SQLite file: configuration holding only the connection
 * string, the library's registration, schema creation, then saving and reading back a bank, a car
 * brand and a country, and a parameter category with two parameters listed by its key. Each step
 * gets its own DI scope through Call.
 */
using GALREVAN.Dictionary.Business;
using ISysParamCategoryRepository = GALREVAN.Dictionary.Business.SysParams.ISysParamCategoryRepository;
using ISysParamService = GALREVAN.Dictionary.Business.SysParams.ISysParamService;
using GALREVAN.Dictionary.DB;
using GALREVAN.Dictionary.Entities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

// The host's part: configuration, the library's registration, the schema, then one DI scope per call.
var configuration = new ConfigurationBuilder()
    .AddInMemoryCollection(new Dictionary<string, string> { ["DictionaryDbSettings:ConnectionString"] = "Data Source=dictionary.db" })
    .Build();
var provider = new ServiceCollection().RegisterDictionaryServiceComponents(configuration).BuildServiceProvider();

async Task<T> Call<T>(Func<IServiceProvider, Task<T>> call)
{
    using var scope = provider.CreateScope();
    // Awaited inside the using, so the scope is disposed only after the call's task completes, not
    // while it still runs.
    return await call(scope.ServiceProvider);
}

// Must come first, because the saves below need the tables it creates.
await Call(sp => sp.GetRequiredService<DictionaryDbContext>().Database.EnsureCreatedAsync());
var actor = Guid.NewGuid();
// Application id that the parameter category and its parameters are saved under and later listed
// by.
var app = Guid.NewGuid();

// The first argument is the code of the bank to save under; here it equals the new bank's Code.
await Call(sp => sp.GetRequiredService<IBankRepository>().SaveAsync("VCB", new Bank { Code = "VCB", Name = "Vietcombank", CountryCode = "VN" }, actor));
var bank = await Call(sp => sp.GetRequiredService<IBankRepository>().GetAsync("VCB"));
Console.WriteLine($"Bank: {bank.Code} {bank.Name} ({bank.CountryCode})");

await Call(sp => sp.GetRequiredService<ICarBrandRepository>().SaveAsync(new CarBrand { Code = "TOY", Name = "Toyota", ModelLists = new List<string> { "Camry", "Corolla" } }, actor));
var brand = await Call(sp => sp.GetRequiredService<ICarBrandRepository>().FindAsync("TOY"));
Console.WriteLine($"Car brand: {brand.Code} {brand.Name}: {string.Join(", ", brand.ModelLists)}");

await Call(sp => sp.GetRequiredService<ICountryRepository>().SaveAsync(new Country { CountryCode = "VN", Name = "Viet Nam", Capital = "Ha Noi", CurrencyCodes = new List<string> { "VND" } }));
var country = await Call(sp => sp.GetRequiredService<ICountryRepository>().FindAsync("VN"));
Console.WriteLine($"Country: {country.CountryCode} {country.Name}, capital {country.Capital}, currencies {string.Join(", ", country.CurrencyCodes)}");

// The returned category's Id links the two parameters below to it, and its Key is the same
// constant that the listing below looks up.
var category = await Call(sp => sp.GetRequiredService<ISysParamCategoryRepository>().SaveAsync(app, new SysParamCategory { Key = ISysParamService.Type_UiSettings, Value = "UI settings", IsActive = true }, actor));
await Call(sp => sp.GetRequiredService<ISysParamService>().SaveAsync(app, new SysParam { CategoryId = category.Id, Key = "theme", Value = "dark", IsActive = true, Order = 1 }, actor));
await Call(sp => sp.GetRequiredService<ISysParamService>().SaveAsync(app, new SysParam { CategoryId = category.Id, Key = "page-size", Value = "20", IsActive = true, Order = 2 }, actor));
var sysParams = await Call(sp => sp.GetRequiredService<ISysParamService>().ListSysParamsByCategoryAsync(app, ISysParamService.Type_UiSettings));
foreach (var sysParam in sysParams)
{
    Console.WriteLine($"Parameter: {sysParam.CategoryKey}/{sysParam.Key} = {sysParam.Value}");
}
