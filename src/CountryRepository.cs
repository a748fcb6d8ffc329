/*
 * Manages country records keyed by country code in the dictionary database and caches
 * single-country lookups under that code. GetAllAsync filters by one search text and by a list of
 * terms over thirteen text fields, then pages the result, ordering by Order, code and name unless
 * told otherwise. SaveAsync adds a country whose code is not stored yet, or else copies only the
 * values the caller filled in, and then clears that code's cache entry. DeleteAsync removes the
 * row outright and clears the same entry.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GALREVAN.Dictionary.DB;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Framework.DB.Extensions;
using GALREVAN.Framework.Services.Cache;
using LinqKit;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.Dictionary.Business
{
    public class CountryRepository : ICountryRepository
    {
        /// <summary>
        /// Country code "XX" is cached under "Country-XX".
        /// </summary>
        private const string CachePrefix = "Country-";
        private readonly DictionaryDbContext _dataContext;
        private readonly ICacheService _cacheService;

        public CountryRepository(DictionaryDbContext dataContext, ICacheService cacheService)
        {
            _dataContext = dataContext;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Null PageSize and CurrentPage default to 20 and 1 and are written back into queryModel.
        /// The search text and the term list each add their own Where, so when both are sent a
        /// country must pass both.
        /// </summary>
        public async Task<Pagination<Country>> GetAllAsync(CountryQueryModel queryModel)
        {
            queryModel.PageSize = queryModel.PageSize.HasValue ? queryModel.PageSize.Value : 20;
            queryModel.CurrentPage = queryModel.CurrentPage.HasValue ? queryModel.CurrentPage.Value : 1;

            var query = _dataContext.Countries.AsQueryable();

            if (queryModel.FullTextSearch != null && !string.IsNullOrEmpty(queryModel.FullTextSearch))
            {
                // Lowering both sides makes the match ignore case. The text may appear anywhere
                // inside any of the thirteen fields, so "an" matches any country whose name
                // contains it.
                query = query.Where(x =>
                    (x.CountryCode.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Capital.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Name.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.ISOCode.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.PhoneCode.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Currencies.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Continent.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Region.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Timezone.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.GovernmentType.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.IndependenceYear.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Population.ToLower().Contains(queryModel.FullTextSearch.ToLower()) ||
                                x.Languages.ToLower().Contains(queryModel.FullTextSearch.ToLower()))
                );
            }

            if (queryModel.ListTextSearch != null && queryModel.ListTextSearch.Any())
            {
                // Terms are ORed, so a country passes when at least one term appears in at least
                // one field.
                var predicate = PredicateBuilder.New<Country>();
                foreach (string ts in queryModel.ListTextSearch)
                {
                    predicate.Or(x =>
                                    x.CountryCode.ToLower().Contains(ts.ToLower()) ||
                                    x.Capital.ToLower().Contains(ts.ToLower()) ||
                                    x.Name.ToLower().Contains(ts.ToLower()) ||
                                    x.ISOCode.ToLower().Contains(ts.ToLower()) ||
                                    x.PhoneCode.ToLower().Contains(ts.ToLower()) ||
                                    x.Currencies.ToLower().Contains(ts.ToLower()) ||
                                    x.Continent.ToLower().Contains(ts.ToLower()) ||
                                    x.Region.ToLower().Contains(ts.ToLower()) ||
                                    x.Timezone.ToLower().Contains(ts.ToLower()) ||
                                    x.GovernmentType.ToLower().Contains(ts.ToLower()) ||
                                    x.IndependenceYear.ToLower().Contains(ts.ToLower()) ||
                                    x.Population.ToLower().Contains(ts.ToLower()) ||
                                    x.Languages.ToLower().Contains(ts.ToLower())
                    );
                }
                query = query.Where(predicate);
            }

            string sortCriteria = string.Empty;
            // The default order sorts by Order first, then by code and then by name.
            // "-LastModifiedOnDate" selects the same order.
            if (string.IsNullOrWhiteSpace(queryModel.Sort) || queryModel.Sort.Equals("-LastModifiedOnDate"))
            {
                query = query.OrderBy(x => x.Order).ThenBy(x => x.CountryCode).ThenBy(x => x.Name);
            }
            else
            {
                // Any other sort text is formatted and passed to the paging call in place of the
                // default order.
                sortCriteria = QueryUtils.FormatSortInput(queryModel.Sort);
            }
            return await query.GetPagedAsync(queryModel.CurrentPage.Value, queryModel.PageSize.Value, sortCriteria);
        }


        /// <summary>
        /// The cached value comes from a tracked query. SaveAsync and DeleteAsync look the row up
        /// again in the database and do not use this result.
        /// </summary>
        public async Task<Country> FindAsync(string countryCode)
        {
            var cacheKey = BuildCacheKey(countryCode);
            return await _cacheService.GetOrCreate(cacheKey, async () =>
            {
                return await _dataContext.Countries.FirstOrDefaultAsync(x => x.CountryCode == countryCode);
            });
        }

        /// <summary>
        /// CountryCode is both the match key and the cache key, so a save cannot change it. A blank
        /// code throws before any lookup.
        /// </summary>
        public async Task<Country> SaveAsync(Country country)
        {
            if (string.IsNullOrWhiteSpace(country.CountryCode))
            {
                throw new ArgumentException("CountryCodeMissing");
            }

           // The stored country is read from the database, not through the cache, so a failed save
           // leaves no changed instance in the cache.
           Country c = await _dataContext.Countries.FirstOrDefaultAsync(x => x.CountryCode == country.CountryCode);
            if (c == null)
            {
                // A new country is stored exactly as given, with no defaults filled in.
                await _dataContext.Countries.AddAsync(country);
            }
            else
            {
                // Strings are replaced only when non-empty, and lists only when non-null with at
                // least one item. A save can therefore add or replace values but never clear one.
                // Sending only CountryCode and Name changes just the name.
                if (!string.IsNullOrEmpty(country.ISOCode))
                {
                    c.ISOCode = country.ISOCode;
                }
                if (!string.IsNullOrEmpty(country.Name))
                {
                    c.Name = country.Name;
                }
                if (!string.IsNullOrEmpty(country.Capital))
                {
                    c.Capital = country.Capital;
                }
                if (!string.IsNullOrEmpty(country.PhoneCode))
                {
                    c.PhoneCode = country.PhoneCode;
                }
                if (country.CurrencyCodes != null && country.CurrencyCodes.Count > 0)
                {
                    c.CurrencyCodes = country.CurrencyCodes;
                }
                if (!string.IsNullOrEmpty(country.Continent))
                {
                    c.Continent = country.Continent;
                }
                if (!string.IsNullOrEmpty(country.Region))
                {
                    c.Region = country.Region;
                }
                if (!string.IsNullOrEmpty(country.Timezone))
                {
                    c.Timezone = country.Timezone;
                }
                if (!string.IsNullOrEmpty(country.GovernmentType))
                {
                    c.GovernmentType = country.GovernmentType;
                }
                if (!string.IsNullOrEmpty(country.IndependenceYear))
                {
                    c.IndependenceYear = country.IndependenceYear;
                }
                if (!string.IsNullOrEmpty(country.Population))
                {
                    c.Population = country.Population;
                }
                if (country.LanguageList != null && country.LanguageList.Count > 0)
                {
                    c.LanguageList = country.LanguageList;
                }
                // The entity is already tracked from the lookup above; Update marks all its
                // properties as modified.
                _dataContext.Countries.Update(c);
            }

            await _dataContext.SaveChangesAsync();
            // Runs only after SaveChangesAsync succeeds; if the save throws, the old cached entry
            // stays.
            InvalidCache(country.CountryCode);
            // Returns the updated stored row or, for a new country, the instance that was added.
            return c ?? country;
        }

        /// <summary>
        /// Hard delete with no flag. An unknown code throws ArgumentException with the shared
        /// not-found message.
        /// </summary>
        public async Task<Country> DeleteAsync(string countryCode)
        {
            var country = await _dataContext.Countries.FirstOrDefaultAsync(x => x.CountryCode == countryCode);
            if (country == null)
            {
                throw new ArgumentException(DictionaryConstants.Message_CountryNotFound);
            }
            _dataContext.Countries.Remove(country);
            await _dataContext.SaveChangesAsync();
            InvalidCache(country.CountryCode);

            return country;
        }

        /// <summary>
        /// After this, the next FindAsync for the code reloads from the database, or finds nothing
        /// after a delete.
        /// </summary>
        private void InvalidCache(string countryCode)
        {
            var cacheKey = BuildCacheKey(countryCode);
            _cacheService.Remove(cacheKey);
        }

        private string BuildCacheKey(string countryCode)
            => CachePrefix + countryCode;
    }
}
