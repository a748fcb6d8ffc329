/*
 * Async contract for countries keyed by a string country code: a paged query through
 * CountryQueryModel, plus find, save and delete that each return one Country.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ICountryRepository
    {
        Task<Pagination<Country>> GetAllAsync(CountryQueryModel queryModel);

        Task<Country> FindAsync(string countryCode);

        Task<Country> SaveAsync(Country country);

        Task<Country> DeleteAsync(string countryCode);
    }
}
