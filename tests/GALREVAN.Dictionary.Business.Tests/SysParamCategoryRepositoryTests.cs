/*
 * Tests the category repository through a DictionaryHost: saving, listing with filters and
 * sorting, finding by id or key, soft deletion, and validation. Each test builds its own host and
 * seeds it with the SaveAsync helper. Rows saved under a random application id check that reads
 * stay within App. Failures are checked by the message code of the ArgumentException that is
 * thrown.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class SysParamCategoryRepositoryTests
    {
        /// <summary>
        /// Shared by every test in the class: Actor is passed as the acting user on every save and
        /// delete, and App is the application that seeding and queries are scoped to.
        /// </summary>
        private static readonly Guid Actor = Guid.NewGuid();
        private static readonly Guid App = Guid.NewGuid();

        /// <summary>
        /// Returns the saved category, which carries the generated Id that later finds and deletes
        /// use.
        /// </summary>
        private static Task<SysParamCategory> SaveAsync(DictionaryHost host, Guid app, SysParamCategory category)
            => host.Categories(r => r.SaveAsync(app, category, Actor));

        [Fact]
        public async Task GetAllAsync_lists_an_applications_categories_by_order_and_maps_them()
        {
            using var host = new DictionaryHost();
            // Seeds two live App rows with different Order and IsActive values, one App row that
            // is then soft-deleted, and one row in another application, so that each filter below
            // leaves exactly one row.
            await SaveAsync(host, App, new SysParamCategory { Key = "labels", Value = "Beta labels", Order = 2, IsActive = true });
            await SaveAsync(host, App, new SysParamCategory { Key = "system", Value = "Alpha system", Order = 1 });
            var deleted = await SaveAsync(host, App, new SysParamCategory { Key = "old", Value = "Old", Order = 0, IsActive = true });
            await host.Categories(r => r.DeleteAsync(App, deleted.Id, Actor));
            await SaveAsync(host, Guid.NewGuid(), new SysParamCategory { Key = "other", Value = "Other app", Order = 0 });
            // Page 1 of size 20 holds every seeded row, so paging never hides an expected result.
            async Task<List<SysParamCategoryModel>> List(SysParamCategoryQueryModel query)
            {
                query.CurrentPage = 1;
                query.PageSize = 20;
                return (await host.Categories(r => r.GetAllAsync(App, query))).Content.ToList();
            }

            var all = await List(new SysParamCategoryQueryModel());
            // Only system (Order 1) and labels (Order 2) come back. old has Order 0 but is
            // deleted, and other belongs to another application, so neither appears.
            Assert.Equal(new[] { "system", "labels" }, all.Select(x => x.Key));
            Assert.Equal(new[] { 1, 2 }, all.Select(x => x.Order));
            Assert.All(all, x => Assert.Equal(App, x.ApplicationId));

            // IsDeleted = true returns only the deleted row. IsActive = true returns labels but
            // not old, which is active but deleted.
            Assert.Equal("old", Assert.Single(await List(new SysParamCategoryQueryModel { IsDeleted = true })).Key);
            Assert.Equal("labels", Assert.Single(await List(new SysParamCategoryQueryModel { IsActive = true })).Key);
            // Both searches ignore case: "alpha" matches the Value "Alpha system" and "BETA"
            // matches "Beta labels".
            Assert.Equal("system", Assert.Single(await List(new SysParamCategoryQueryModel { FullTextSearch = "alpha" })).Key);
            Assert.Equal("labels", Assert.Single(await List(new SysParamCategoryQueryModel { ListTextSearch = new List<string> { "BETA" } })).Key);
            // Sort = "Key" overrides the Order sort, so labels comes before system.
            Assert.Equal(new[] { "labels", "system" }, (await List(new SysParamCategoryQueryModel { Sort = "Key" })).Select(x => x.Key));
        }

        [Fact]
        public async Task SaveAsync_finds_and_deletes_categories_within_their_application()
        {
            using var host = new DictionaryHost();
            var category = await SaveAsync(host, App, new SysParamCategory { Key = "ui", Value = "UI" });
            Assert.NotEqual(Guid.Empty, category.Id);
            // Three lookups: by id alone, by application and key, and by application and id. When
            // the application differs, the last two return null.
            Assert.Equal("UI", (await host.Categories(r => r.FindAsync(category.Id))).Value);
            Assert.Equal("UI", (await host.Categories(r => r.FindAsync(App, "ui"))).Value);
            Assert.Null(await host.Categories(r => r.FindAsync(Guid.NewGuid(), "ui")));
            Assert.Equal("UI", (await host.Categories(r => r.FindAsync(App, category.Id))).Value);
            Assert.Null(await host.Categories(r => r.FindAsync(Guid.NewGuid(), category.Id)));

            // Saving with an existing Id updates that row rather than inserting one. Keeping the
            // key "ui" does not trip the KeyExists check against the row itself.
            await SaveAsync(host, App, new SysParamCategory { Id = category.Id, Key = "ui", Value = "User interface", Order = 5 });
            var updated = await host.Categories(r => r.FindAsync(App, category.Id));
            Assert.Equal("User interface", updated.Value);
            Assert.Equal(5, updated.Order);

            var other = await SaveAsync(host, App, new SysParamCategory { Key = "system", Value = "System" });
            await host.Categories(r => r.DeleteAsync(App, category.Id, Actor));
            // Deletion is soft: the row can still be found and has IsDeleted set.
            Assert.True((await host.Categories(r => r.FindAsync(App, category.Id))).IsDeleted);

            // One unknown id makes the whole batch fail with IdMissing. The next line shows the
            // known id was not deleted either.
            var error = await Assert.ThrowsAsync<ArgumentException>(() => host.Categories(r => r.DeleteManyAsync(App, new[] { other.Id, Guid.NewGuid() }, Actor)));
            Assert.Equal("IdMissing", error.Message);
            Assert.False((await host.Categories(r => r.FindAsync(other.Id))).IsDeleted);
            // On success DeleteManyAsync returns the rows it flagged.
            var deleted = await host.Categories(r => r.DeleteManyAsync(App, new[] { other.Id }, Actor));
            Assert.True(Assert.Single(deleted).IsDeleted);
            Assert.True((await host.Categories(r => r.FindAsync(other.Id))).IsDeleted);
        }

        [Fact]
        public async Task SaveAsync_refuses_a_missing_key_or_value_and_a_key_in_use()
        {
            using var host = new DictionaryHost();
            var ui = await SaveAsync(host, App, new SysParamCategory { Key = "ui", Value = "UI" });
            var system = await SaveAsync(host, App, new SysParamCategory { Key = "system", Value = "System" });
            // The same key under another application is allowed and does not count as a clash
            // below.
            await SaveAsync(host, Guid.NewGuid(), new SysParamCategory { Key = "ui", Value = "Same key, other application" });

            async Task<string> Error(SysParamCategory category) => (await Assert.ThrowsAsync<ArgumentException>(() => SaveAsync(host, App, category))).Message;
            // A whitespace-only key counts as missing, and an unset Value gives ValueMissing.
            Assert.Equal("KeyMissing", await Error(new SysParamCategory { Key = " ", Value = "UI" }));
            Assert.Equal("ValueMissing", await Error(new SysParamCategory { Key = "ui2" }));
            // KeyExists is raised both for a new row and for updating system to the key "ui". The
            // next two lines check that neither stored row was changed.
            Assert.Equal("KeyExists", await Error(new SysParamCategory { Key = "ui", Value = "UI again" }));
            Assert.Equal("KeyExists", await Error(new SysParamCategory { Id = system.Id, Key = "ui", Value = "System" }));
            Assert.Equal("System", (await host.Categories(r => r.FindAsync(system.Id))).Value);
            Assert.Equal("ui", (await host.Categories(r => r.FindAsync(ui.Id))).Key);
        }
    }
}
