/*
 * Declares storage for currency rates: a paged listing driven by the currency query model, saving
 * one rate or a batch, and deleting by id.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Currencies;

public interface ICurrencyRateRepository
{
    Task<Pagination<Entities.CurrencyRate>> GetAllAsync(CurrencyQueryModel queryModel);
    Task<Entities.CurrencyRate?> SaveAsync(Entities.CurrencyRate currencyRate);
    /// <summary>
    /// The batch overload's result type allows null elements.
    /// </summary>
    Task<IEnumerable<Entities.CurrencyRate?>> SaveAsync(IEnumerable<Entities.CurrencyRate> currencyRates);
    Task<Entities.CurrencyRate> DeleteAsync(Guid id);
}
