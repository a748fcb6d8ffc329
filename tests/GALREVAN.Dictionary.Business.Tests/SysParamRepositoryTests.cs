/*
 * Tests the parameter repository: listing joined with category data, each query filter, search and
 * sorting, lookups by id, key and value, key availability, and create, update and soft delete.
 * Categories saved through the category repository supply the CategoryId values. Rows in a random
 * second application check that each read and check stays within the requested application, unless
 * the query names another one. Failures are checked by their ArgumentException message codes.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class SysParamRepositoryTests
    {
        private static readonly Guid Actor = Guid.NewGuid();
        private static readonly Guid App = Guid.NewGuid();

        private static Task<SysParam> SaveAsync(DictionaryHost host, Guid app, SysParam sysParam)
            => host.Params(r => r.SaveAsync(app, sysParam, Actor));

        [Fact]
        public async Task GetAllAsync_joins_the_category_and_filters_an_applications_parameters()
        {
            using var host = new DictionaryHost();
            var otherApp = Guid.NewGuid();
            var ui = await host.Categories(r => r.SaveAsync(App, new SysParamCategory { Key = "ui", Value = "UI settings" }, Actor));
            var system = await host.Categories(r => r.SaveAsync(App, new SysParamCategory { Key = "system", Value = "System" }, Actor));
            var parent = Guid.NewGuid();
            // Seeded rows differ in category, Order, IsActive, ParentId and Note. There is also
            // one deleted row and one row in otherApp, so each filter below picks out a known set.
            await SaveAsync(host, App, new SysParam { CategoryId = ui.Id, Key = "theme", Value = "dark", Order = 2, IsActive = true });
            await SaveAsync(host, App, new SysParam { CategoryId = ui.Id, Key = "lang", Value = "vi", Order = 1, IsActive = true, ParentId = parent, Note = "language" });
            await SaveAsync(host, App, new SysParam { CategoryId = system.Id, Key = "mode", Value = "test", Order = 9 });
            var deleted = await SaveAsync(host, App, new SysParam { CategoryId = system.Id, Key = "old", Value = "old", IsActive = true });
            await host.Params(r => r.DeleteAsync(App, deleted.Id, Actor));
            await SaveAsync(host, otherApp, new SysParam { CategoryId = ui.Id, Key = "theme", Value = "light", IsActive = true });
            async Task<string> Keys(SysParamQueryModel query)
            {
                query.CurrentPage = 1;
                query.PageSize = 20;
                return string.Join(",", (await host.Params(r => r.GetAllAsync(App, query))).Content.Select(x => x.Key));
            }

            var all = (await host.Params(r => r.GetAllAsync(App, new SysParamQueryModel { CurrentPage = 1, PageSize = 20 }))).Content;
            // mode (Order 9) comes before lang (1) and theme (2), so the default order is not by
            // Order alone. The deleted row and the otherApp row are left out.
            Assert.Equal("mode,lang,theme", string.Join(",", all.Select(x => x.Key)));
            // all[1] is lang. Its CategoryKey and Category come from the joined ui category, and
            // its ParentId comes from the row itself.
            Assert.Equal(("ui", "UI settings", parent), (all[1].CategoryKey, all[1].Category, all[1].ParentId.Value));

            Assert.Equal("lang,theme", await Keys(new SysParamQueryModel { CategoryKey = "ui" }));
            // IsActive = false returns only mode, because the inactive-looking deleted row old
            // stays hidden.
            Assert.Equal("mode", await Keys(new SysParamQueryModel { IsActive = false }));
            Assert.Equal("lang", await Keys(new SysParamQueryModel { ParentId = parent }));
            Assert.Equal("old", await Keys(new SysParamQueryModel { IsDeleted = true }));
            // An ApplicationId in the query replaces the App argument, returning otherApp's theme
            // row.
            Assert.Equal("theme", await Keys(new SysParamQueryModel { ApplicationId = otherApp }));
            // With ParentApplicationId set as well, the expected result is a single theme row
            // rather than App's three live rows.
            Assert.Equal("theme", await Keys(new SysParamQueryModel { ParentApplicationId = otherApp, ApplicationId = App }));
            // "ui" matches none of these rows' own keys or values, so it must match through the
            // joined category key or name.
            Assert.Equal("lang,theme", await Keys(new SysParamQueryModel { FullTextSearch = "ui" }));
            // Any term can match. "language" matches lang's Note and "test" matches mode's Value.
            Assert.Equal("mode,lang", await Keys(new SysParamQueryModel { ListTextSearch = new List<string> { "language", "test" } }));
            // A leading "-" sorts descending: theme, mode, lang.
            Assert.Equal("theme,mode,lang", await Keys(new SysParamQueryModel { Sort = "-Key" }));
        }

        [Fact]
        public async Task FindAsync_by_id_key_and_trimmed_value_stays_within_the_application()
        {
            using var host = new DictionaryHost();
            var saved = await SaveAsync(host, App, new SysParam { Key = "theme", Value = " dark " });
            var otherApp = Guid.NewGuid();

            Assert.Equal("theme", (await host.Params(r => r.FindAsync(App, saved.Id))).Key);
            Assert.Null(await host.Params(r => r.FindAsync(otherApp, saved.Id)));
            Assert.Equal(saved.Id, (await host.Params(r => r.FindByKeyAsync(App, "theme"))).Id);
            Assert.Null(await host.Params(r => r.FindByKeyAsync(otherApp, "theme")));
            // The stored value " dark " is found with "dark  ", so surrounding spaces are ignored
            // on both sides.
            Assert.Equal(saved.Id, (await host.Params(r => r.FindByValueAsync(App, "dark  "))).Id);
            Assert.Null(await host.Params(r => r.FindByValueAsync(otherApp, "dark")));
        }

        [Fact]
        public async Task SaveAsync_creates_updates_and_soft_deletes_parameters()
        {
            using var host = new DictionaryHost();
            var theme = await SaveAsync(host, App, new SysParam { Key = "theme", Value = "dark" });
            var lang = await SaveAsync(host, App, new SysParam { Key = "lang", Value = "vi" });
            // ApplicationId on the saved entity comes from the app argument, since the new
            // SysParam did not set it.
            Assert.Equal(App, theme.ApplicationId);

            await SaveAsync(host, App, new SysParam { Id = theme.Id, Key = "theme", Value = "light", Color = "#fff", Keywords = "look" });
            var updated = await host.Params(r => r.FindAsync(App, theme.Id));
            Assert.Equal(("light", "#fff", "look"), (updated.Value, updated.Color, updated.Keywords));

            // The third argument names a row to exclude. The key counts as free if only that row
            // holds it, taken if another row holds it, taken when nothing is excluded, and free in
            // another application.
            Assert.True(await host.Params(r => r.IsKeyAvailable(App, "theme", theme.Id)));
            Assert.False(await host.Params(r => r.IsKeyAvailable(App, "theme", lang.Id)));
            Assert.False(await host.Params(r => r.IsKeyAvailable(App, "theme", null)));
            Assert.True(await host.Params(r => r.IsKeyAvailable(Guid.NewGuid(), "theme", null)));

            async Task<string> Error(SysParam sysParam) => (await Assert.ThrowsAsync<ArgumentException>(() => SaveAsync(host, App, sysParam))).Message;
            Assert.Equal("KeyMissing", await Error(new SysParam { Value = "x" }));
            // A whitespace-only Value counts as missing.
            Assert.Equal("ValueMissing", await Error(new SysParam { Key = "x", Value = " " }));
            Assert.Equal("KeyExists", await Error(new SysParam { Key = "theme", Value = "x" }));
            Assert.Equal("KeyExists", await Error(new SysParam { Id = lang.Id, Key = "theme", Value = "vi" }));

            await host.Params(r => r.DeleteAsync(App, theme.Id, Actor));
            Assert.True((await host.Params(r => r.FindAsync(App, theme.Id))).IsDeleted);
            // Once theme is soft-deleted, its key is available again, so deleted rows do not hold
            // keys.
            Assert.True(await host.Params(r => r.IsKeyAvailable(App, "theme", null)));

            // One unknown id fails the whole batch with IdMissing, and lang stays undeleted until
            // it is deleted alone.
            var error = await Assert.ThrowsAsync<ArgumentException>(() => host.Params(r => r.DeleteManyAsync(App, new[] { lang.Id, Guid.NewGuid() }, Actor)));
            Assert.Equal("IdMissing", error.Message);
            Assert.False((await host.Params(r => r.FindAsync(App, lang.Id))).IsDeleted);
            Assert.True(Assert.Single(await host.Params(r => r.DeleteManyAsync(App, new[] { lang.Id }, Actor))).IsDeleted);
            Assert.True((await host.Params(r => r.FindAsync(App, lang.Id))).IsDeleted);
        }
    }
}
