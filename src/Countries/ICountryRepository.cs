/*
 * Declares the storage contract for countries: a paged listing, a lookup and delete by country
 * code, a full save of an entity, and a partial update from a patch model.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Countries;

public interface ICountryRepository
{
    Task<Pagination<Entities.Country>> GetAllAsync(CountryQueryModel queryModel);
    Task<Entities.Country?> FindAsync(string countryCode);
    Task<Entities.Country> SaveAsync(Entities.Country country);
    Task<Entities.Country> PatchAsync(CountryRequestPatchUpdateModel country);
    Task<Entities.Country> DeleteAsync(string countryCode);
}
