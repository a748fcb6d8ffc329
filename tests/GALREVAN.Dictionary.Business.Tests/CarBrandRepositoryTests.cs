/*
 * Checks the car brand repository through a fresh host. Listing searches code, name and the
 * comma-joined models, and can be sorted. Saving creates a brand and then patches it, matched by
 * code or by Id. Deleting removes the row itself.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace GALREVAN.Dictionary.Business.Tests
{
    public class CarBrandRepositoryTests
    {
        private static readonly Guid Actor = Guid.NewGuid();

        [Fact]
        public async Task GetAllAsync_searches_code_name_and_models_and_sorts()
        {
            using var host = new DictionaryHost();
            // FOR is saved with no models, so its Models column stays null.
            await host.CarBrands(r => r.SaveAsync(new CarBrand { Code = "TOY", Name = "Toyota", ModelLists = new List<string> { "Camry", "Corolla" } }, Actor));
            await host.CarBrands(r => r.SaveAsync(new CarBrand { Code = "HON", Name = "Honda", ModelLists = new List<string> { "Civic" } }, Actor));
            await host.CarBrands(r => r.SaveAsync(new CarBrand { Code = "FOR", Name = "Ford" }, Actor));
            async Task<string> Codes(CarBrandQueryModel query) => string.Join(",", (await host.CarBrands(r => r.GetAllAsync(query))).Content.Select(x => x.Code));

            Assert.Equal("FOR,HON,TOY", await Codes(new CarBrandQueryModel()));
            // Search ignores case and reaches the joined Models text, so CAMRY matches Toyota's
            // "Camry,Corolla".
            Assert.Equal("TOY", await Codes(new CarBrandQueryModel { FullTextSearch = "CAMRY" }));
            // Any term suffices: civic hits Honda's models and for hits Ford.
            Assert.Equal("FOR,HON", await Codes(new CarBrandQueryModel { ListTextSearch = new List<string> { "civic", "for" } }));
            // Descending by name gives Toyota, Honda, Ford.
            Assert.Equal("TOY,HON,FOR", await Codes(new CarBrandQueryModel { Sort = "-Name" }));
        }

        [Fact]
        public async Task SaveAsync_creates_then_patches_by_code_or_id_and_DeleteAsync_removes_the_row()
        {
            using var host = new DictionaryHost();
            var created = await host.CarBrands(r => r.SaveAsync(new CarBrand { Code = "TOY", Name = "Toyota", ModelLists = new List<string> { "Camry" } }, Actor));
            Assert.NotEqual(Guid.Empty, created.Id);
            Assert.Equal("Toyota", (await host.CarBrands(r => r.FindAsync(created.Id))).Name);
            // Order was left null, yet it reads back as 0.
            Assert.Equal(0, (await host.CarBrands(r => r.FindAsync("TOY"))).Order);

            // No Id is given, so the brand is matched by code. The same Id comes back, Name and
            // Order change, and the models, left null, are kept.
            var patched = await host.CarBrands(r => r.SaveAsync(new CarBrand { Code = "TOY", Name = "Toyota Motor", Order = 3 }, Actor));
            Assert.Equal(created.Id, patched.Id);
            var byCode = await host.CarBrands(r => r.FindAsync(created.Id));
            Assert.Equal("Toyota Motor", byCode.Name);
            Assert.Equal(new List<string> { "Camry" }, byCode.ModelLists);
            Assert.Equal(3, byCode.Order);

            // This time the brand is matched by Id. Name and Order, left null, keep their values,
            // while the models are replaced by Yaris.
            await host.CarBrands(r => r.SaveAsync(new CarBrand { Id = created.Id, Code = "TOY", ModelLists = new List<string> { "Yaris" } }, Actor));
            var byId = await host.CarBrands(r => r.FindAsync("TOY"));
            Assert.Equal("Toyota Motor", byId.Name);
            Assert.Equal(new List<string> { "Yaris" }, byId.ModelLists);
            Assert.Equal(3, byId.Order);

            // Unlike banks, the row itself is gone, so the table count is 0.
            await host.CarBrands(r => r.DeleteAsync(created.Id, Actor));
            Assert.Null(await host.CarBrands(r => r.FindAsync(created.Id)));
            Assert.Equal(0, await host.Db(db => db.CarBrands.CountAsync()));

            // A missing code throws CodeMissing; deleting the removed brand again throws the
            // not-found message.
            var error = await Assert.ThrowsAsync<ArgumentException>(() => host.CarBrands(r => r.SaveAsync(new CarBrand { Name = "No code" }, Actor)));
            Assert.Equal("CodeMissing", error.Message);
            error = await Assert.ThrowsAsync<ArgumentException>(() => host.CarBrands(r => r.DeleteAsync(created.Id, Actor)));
            Assert.Equal(ICarBrandRepository.Message_CarBrandNotFound, error.Message);
        }
    }
}
