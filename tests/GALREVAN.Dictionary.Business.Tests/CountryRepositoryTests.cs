/*
 * Checks the country repository, which takes no acting user. It covers default and descending
 * ordering, search over currencies and languages, and saving twice under one code, where the
 * second save keeps the fields given empty.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class CountryRepositoryTests
    {
        [Fact]
        public async Task GetAllAsync_orders_by_order_then_code_and_searches_currencies_and_languages()
        {
            using var host = new DictionaryHost();
            // VN has Order 2 while CH and US share 1, so ordering by Order then code gives
            // CH,US,VN.
            await host.Countries(r => r.SaveAsync(new Country { CountryCode = "VN", Name = "Viet Nam", Order = 2, CurrencyCodes = new List<string> { "VND" }, LanguageList = new List<string> { "vi" } }));
            await host.Countries(r => r.SaveAsync(new Country { CountryCode = "US", Name = "United States", Order = 1, CurrencyCodes = new List<string> { "USD" }, LanguageList = new List<string> { "en" } }));
            await host.Countries(r => r.SaveAsync(new Country { CountryCode = "CH", Name = "Switzerland", Order = 1, CurrencyCodes = new List<string> { "CHF" }, LanguageList = new List<string> { "de", "fr", "it" } }));
            async Task<string> Codes(CountryQueryModel query) => string.Join(",", (await host.Countries(r => r.GetAllAsync(query))).Content.Select(x => x.CountryCode));

            Assert.Equal("CH,US,VN", await Codes(new CountryQueryModel()));
            // Only Switzerland's languages "de,fr,it" contain fr, matched regardless of case.
            Assert.Equal("CH", await Codes(new CountryQueryModel { FullTextSearch = "FR" }));
            // Any term matches: vnd finds VN and usd finds US, in the default order.
            Assert.Equal("US,VN", await Codes(new CountryQueryModel { ListTextSearch = new List<string> { "vnd", "usd" } }));
            Assert.Equal("VN,US,CH", await Codes(new CountryQueryModel { Sort = "-CountryCode" }));
        }

        [Fact]
        public async Task SaveAsync_creates_then_updates_only_given_fields_and_DeleteAsync_removes_the_row()
        {
            using var host = new DictionaryHost();
            await host.Countries(r => r.SaveAsync(new Country { CountryCode = "VN", Name = "Viet Nam", Capital = "Hue", CurrencyCodes = new List<string> { "VND" } }));
            Assert.Equal("Hue", (await host.Countries(r => r.FindAsync("VN"))).Capital);

            // The empty Name and the empty currency list, which the setter turns into "", count as
            // not given. So Viet Nam and VND stay, while Capital and the languages are replaced.
            await host.Countries(r => r.SaveAsync(new Country { CountryCode = "VN", Name = "", Capital = "Ha Noi", CurrencyCodes = new List<string>(), LanguageList = new List<string> { "vi" } }));
            var updated = await host.Countries(r => r.FindAsync("VN"));
            Assert.Equal("Viet Nam", updated.Name);
            Assert.Equal("Ha Noi", updated.Capital);
            Assert.Equal(new List<string> { "VND" }, updated.CurrencyCodes);
            Assert.Equal(new List<string> { "vi" }, updated.LanguageList);

            await host.Countries(r => r.DeleteAsync("VN"));
            Assert.Null(await host.Countries(r => r.FindAsync("VN")));

            // A country with no code throws CountryCodeMissing.
            var error = await Assert.ThrowsAsync<ArgumentException>(() => host.Countries(r => r.SaveAsync(new Country { Name = "Nowhere" })));
            Assert.Equal("CountryCodeMissing", error.Message);
        }
    }
}
