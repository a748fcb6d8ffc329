/*
 * Checks the bank repository through a real host on a fresh SQLite file. It covers listing with
 * defaults, filters, text search, sorting and paging. Saving creates, renames and revives rows,
 * while deleting only flags them. Each repository call runs in its own scope, so every assertion
 * reads what a separate call left behind.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class BankRepositoryTests
    {
        private static readonly Guid Actor = Guid.NewGuid();

        /// <summary>
        /// Saves four banks and soft-deletes OLD at once, so every listing below must leave it out.
        /// </summary>
        private static async Task<DictionaryHost> HostWithBanksAsync()
        {
            var host = new DictionaryHost();
            await host.Banks(r => r.SaveAsync("VCB", new Bank { Code = "VCB", Name = "Vietcombank", CountryCode = "VN" }, Actor));
            await host.Banks(r => r.SaveAsync("ACB", new Bank { Code = "ACB", Name = "Asia Commercial Bank", CountryCode = "VN", Email = "info@acb.com.vn" }, Actor));
            await host.Banks(r => r.SaveAsync("HSBC", new Bank { Code = "HSBC", Name = "HSBC UK", CountryCode = "GB" }, Actor));
            await host.Banks(r => r.SaveAsync("OLD", new Bank { Code = "OLD", Name = "Old Bank", CountryCode = "VN" }, Actor));
            await host.Banks(r => r.DeleteAsync("OLD", Actor));
            return host;
        }

        /// <summary>
        /// Joins codes in page order, so each assertion checks order as well as membership.
        /// </summary>
        private static string Codes(Framework.Common.Responses.Pagination<Bank> page) => string.Join(",", page.Content.Select(x => x.Code));

        [Fact]
        public async Task GetAllAsync_lists_undeleted_banks_by_code_on_a_default_page()
        {
            using var host = await HostWithBanksAsync();
            // Empty query; GetAllAsync writes the defaults, page 1 and size 20, back into it,
            // which the last two asserts read.
            var query = new BankQueryModel();

            var page = await host.Banks(r => r.GetAllAsync(query));

            Assert.Equal("ACB,HSBC,VCB", Codes(page));
            Assert.Equal(3, page.TotalRecords);
            Assert.Equal(1, query.CurrentPage);
            Assert.Equal(20, query.PageSize);
        }

        [Fact]
        public async Task GetAllAsync_filters_searches_sorts_and_pages()
        {
            using var host = await HostWithBanksAsync();

            // Only ACB and VCB remain for VN, since OLD is deleted and HSBC is GB.
            Assert.Equal("ACB,VCB", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { CountryCode = "VN" }))));
            // Search ignores case, so VIETCOM finds Vietcombank; the next line shows that Email is
            // searched too.
            Assert.Equal("VCB", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { FullTextSearch = "VIETCOM" }))));
            Assert.Equal("ACB", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { FullTextSearch = "info@acb" }))));
            // A bank matches if any term does: hsbc finds HSBC and asia finds Asia Commercial
            // Bank, listed by code.
            Assert.Equal("ACB,HSBC", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { ListTextSearch = new List<string> { "hsbc", "asia" } }))));
            // Descending by name gives Vietcombank, HSBC UK, Asia Commercial Bank.
            Assert.Equal("VCB,HSBC,ACB", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { Sort = "-Name" }))));
            // In code order, ACB and HSBC fill page 1 of size 2, which leaves VCB alone on page 2.
            Assert.Equal("VCB", Codes(await host.Banks(r => r.GetAllAsync(new BankQueryModel { CurrentPage = 2, PageSize = 2 }))));
        }

        [Fact]
        public async Task SaveAsync_creates_updates_renames_and_revives_while_DeleteAsync_soft_deletes()
        {
            using var host = new DictionaryHost();
            await host.Banks(r => r.SaveAsync("VCB", new Bank { Code = "VCB", Name = "Vietcombank", SwiftCode = "BFTVVNVX" }, Actor));
            Assert.Equal("BFTVVNVX", (await host.Banks(r => r.GetAsync("VCB"))).SwiftCode);

            // Saving under VCB a bank coded VCB2 renames the row. SwiftCode, which is not given,
            // becomes null, so the whole bank is replaced rather than merged.
            await host.Banks(r => r.SaveAsync("VCB", new Bank { Code = "VCB2", Name = "Vietcombank 2", NapasSupported = true }, Actor));
            Assert.Null(await host.Banks(r => r.GetAsync("VCB")));
            var renamed = await host.Banks(r => r.GetAsync("VCB2"));
            Assert.Equal("Vietcombank 2", renamed.Name);
            Assert.True(renamed.NapasSupported);
            Assert.Null(renamed.SwiftCode);

            // Delete is soft: GetAsync stops finding the bank, yet the row stays with IsDeleted
            // set, read straight from the context.
            await host.Banks(r => r.DeleteAsync("VCB2", Actor));
            Assert.Null(await host.Banks(r => r.GetAsync("VCB2")));
            Assert.True((await host.Db(db => db.Banks.SingleAsync(x => x.Code == "VCB2"))).IsDeleted);

            // Saving a deleted code revives that row instead of adding one, so one VCB2 row
            // remains.
            await host.Banks(r => r.SaveAsync("VCB2", new Bank { Code = "VCB2", Name = "again" }, Actor));
            Assert.Equal("again", (await host.Banks(r => r.GetAsync("VCB2"))).Name);
            Assert.Equal(1, await host.Db(db => db.Banks.CountAsync(x => x.Code == "VCB2")));

            await host.Banks(r => r.DeleteAsync("VCB2", Actor));
            Assert.Null(await host.Banks(r => r.GetAsync("VCB2")));

            var error = await Assert.ThrowsAsync<ArgumentException>(() => host.Banks(r => r.SaveAsync("X", new Bank { Code = " " }, Actor)));
            Assert.Equal("CodeMissing", error.Message);
            error = await Assert.ThrowsAsync<ArgumentException>(() => host.Banks(r => r.DeleteAsync("NONE", Actor)));
            Assert.Equal(IBankRepository.Message_BankNotFound, error.Message);
        }
    }
}
