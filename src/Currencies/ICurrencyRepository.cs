/*
 * Declares storage for currencies keyed by currency code: a paged listing, a lookup that may
 * return null, a save, and a delete by code.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Currencies;

public interface ICurrencyRepository
{
    Task<Pagination<Entities.Currency>> GetAllAsync(CurrencyQueryModel queryModel);
    Task<Entities.Currency?> FindAsync(string currencyCode);
    Task<Entities.Currency> SaveAsync(Entities.Currency currency);
    Task<Entities.Currency> DeleteAsync(string currencyCode);
}
