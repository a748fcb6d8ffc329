/*
 * Async contract for currency rates: a paged query that takes CurrencyQueryModel, the same query
 * type the currency repository uses, delete by Guid id, and save for one rate or a sequence.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ICurrencyRateRepository
    {
        Task<Pagination<CurrencyRate>> GetAllAsync(CurrencyQueryModel queryModel);

        Task<CurrencyRate> SaveAsync(CurrencyRate currencyRate);

        Task<IEnumerable<CurrencyRate>> SaveAsync(IEnumerable<CurrencyRate> currencyRates);

        Task<CurrencyRate> DeleteAsync(Guid id);
    }
}
