/*
 * Tests SysParamService on top of the repositories. SaveAsync fills the category key from the
 * referenced category, and ListSysParamsByCategoryAsync lists one application's parameters for a
 * category key. SaveAsync validation also adds a key format check.
 */
using GALREVAN.Dictionary.Entities;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class SysParamServiceTests
    {
        private static readonly Guid Actor = Guid.NewGuid();
        private static readonly Guid App = Guid.NewGuid();

        [Fact]
        public async Task ListSysParamsByCategoryAsync_lists_one_category_that_SaveAsync_filled()
        {
            using var host = new DictionaryHost();
            // Category keys come from the service's constants, so the listing below can look them
            // up by the same key.
            var ui = await host.Categories(r => r.SaveAsync(App, new SysParamCategory { Key = SysParams.ISysParamService.Type_UiSettings, Value = "UI" }, Actor));
            var system = await host.Categories(r => r.SaveAsync(App, new SysParamCategory { Key = SysParams.ISysParamService.Type_System, Value = "System" }, Actor));
            var theme = await host.Service(s => s.SaveAsync(App, new SysParam { CategoryId = ui.Id, Key = "theme", Value = "dark", Order = 2 }, Actor));
            await host.Service(s => s.SaveAsync(App, new SysParam { CategoryId = ui.Id, Key = "page-size", Value = "20", Order = 1 }, Actor));
            await host.Service(s => s.SaveAsync(App, new SysParam { CategoryId = system.Id, Key = "mode", Value = "test" }, Actor));
            await host.Service(s => s.SaveAsync(Guid.NewGuid(), new SysParam { CategoryId = ui.Id, Key = "theme", Value = "light" }, Actor));

            // The returned parameter carries CategoryKey copied from its category. The assertion
            // shows Type_UiSettings is "ui-settings".
            Assert.Equal(("ui-settings", "dark", 2), (theme.CategoryKey, theme.Value, theme.Order));
            var listed = await host.Service(s => s.ListSysParamsByCategoryAsync(App, SysParams.ISysParamService.Type_UiSettings));
            // Only the ui-settings rows of App appear, ordered by Order: page-size (1) before
            // theme (2). mode is in another category, and light is in another application.
            Assert.Equal(new[] { "page-size", "theme" }, listed.Select(x => x.Key));
        }

        [Fact]
        public async Task SaveAsync_checks_the_key_format_value_and_uniqueness()
        {
            using var host = new DictionaryHost();
            var ui = await host.Categories(r => r.SaveAsync(App, new SysParamCategory { Key = "ui", Value = "UI" }, Actor));
            var theme = await host.Service(s => s.SaveAsync(App, new SysParam { CategoryId = ui.Id, Key = "theme", Value = "dark" }, Actor));
            // Updating with the same Id and key passes the uniqueness check.
            await host.Service(s => s.SaveAsync(App, new SysParam { Id = theme.Id, CategoryId = ui.Id, Key = "theme", Value = "light" }, Actor));
            Assert.Equal("light", (await host.Service(s => s.FindByKeyAsync(App, "theme"))).Value);

            async Task<string> Error(SysParam sysParam) => (await Assert.ThrowsAsync<ArgumentException>(() => host.Service(s => s.SaveAsync(App, sysParam, Actor)))).Message;
            // An empty key gives KeyMissing rather than KeyWrongFormat.
            Assert.Equal("KeyMissing", await Error(new SysParam { CategoryId = ui.Id, Key = "", Value = "x" }));
            // A space makes the key fail the format check. An underscore, and a hyphen as in
            // page-size above, pass it, so page_size reaches the ValueMissing check.
            Assert.Equal("KeyWrongFormat", await Error(new SysParam { CategoryId = ui.Id, Key = "page size", Value = "x" }));
            Assert.Equal("ValueMissing", await Error(new SysParam { CategoryId = ui.Id, Key = "page_size" }));
            Assert.Equal("KeyExists", await Error(new SysParam { CategoryId = ui.Id, Key = "theme", Value = "x" }));
        }
    }
}
