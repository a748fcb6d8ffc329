/*
 * Async contract for currencies keyed by a string currency code: a paged query through
 * CurrencyQueryModel, plus find, save and delete that each return one Currency.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ICurrencyRepository
    {
        Task<Pagination<Currency>> GetAllAsync(CurrencyQueryModel queryModel);

        Task<Currency> FindAsync(string currencyCode);

        Task<Currency> SaveAsync(Currency currency);

        Task<Currency> DeleteAsync(string currencyCode);
    }
}
