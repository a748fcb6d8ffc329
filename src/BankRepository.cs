/*
 * Reads and writes bank records in the dictionary database, caching single-bank lookups by code.
 * GetAllAsync builds a filtered, paged listing of banks that are not marked deleted, while
 * GetAsync serves one bank through the cache service. SaveAsync and DeleteAsync change the
 * database first and then remove the affected cache keys, so the next GetAsync reads the stored
 * row again. Deleting only sets IsDeleted, and a later save of the same code clears the flag.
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
    public class BankRepository : IBankRepository
    {
        /// <summary>
        /// Keeps bank entries apart from other entries in the shared cache; code "XYZ" is cached
        /// under "bank-XYZ".
        /// </summary>
        private const string CachePrefix = "bank-";
        private readonly DictionaryDbContext _dataContext;
        private readonly ICacheService _cacheService;

        public BankRepository(DictionaryDbContext dataContext, ICacheService cacheService)
        {
            _dataContext = dataContext;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Null PageSize and CurrentPage become 20 and 1 and are written back into q, so the
        /// caller's object changes. Each filter adds its own Where, so country, search text and
        /// term list must all hold together.
        /// </summary>
        public async Task<Pagination<Bank>> GetAllAsync(BankQueryModel q)
        {
            q.PageSize = q.PageSize.HasValue ? q.PageSize.Value : 20;
            q.CurrentPage = q.CurrentPage.HasValue ? q.CurrentPage.Value : 1;

            // Soft-deleted banks never appear in the listing.
            var query = _dataContext.Banks.Where(sp => sp.IsDeleted == false);

            if (q.CountryCode != null && !string.IsNullOrEmpty(q.CountryCode))
            {
                query = query.Where(sp => sp.CountryCode == q.CountryCode);
            }

            if (q.FullTextSearch != null && !string.IsNullOrEmpty(q.FullTextSearch))
            {
                // Both sides are lowered, so the match ignores case, and the text may appear
                // anywhere inside any of the ten fields.
                query = query.Where(sp =>
                    (sp.Code.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Name.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.ShortName.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.PhoneNumber.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Email.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Website.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.SwiftCode.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Headquarters.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Description.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.EnName.ToLower().Contains(q.FullTextSearch.ToLower()))
                );
            }

            if (q.ListTextSearch != null && q.ListTextSearch.Any())
            {
                // Each term is ORed into the LinqKit predicate. With terms "abc" and "xyz", a bank
                // that matches only "xyz" in any listed field is kept.
                var predicate = PredicateBuilder.New<Bank>();
                foreach (string ts in q.ListTextSearch)
                {
                    predicate.Or(p =>
                        p.Name.ToLower().Contains(ts.ToLower()) ||
                        p.Code.ToLower().Contains(ts.ToLower()) ||
                        p.EnName.ToLower().Contains(ts.ToLower()) ||
                        p.ShortName.ToLower().Contains(ts.ToLower()) ||
                        p.PhoneNumber.ToLower().Contains(ts.ToLower()) ||
                        p.Email.ToLower().Contains(ts.ToLower()) ||
                        p.Website.ToLower().Contains(ts.ToLower()) ||
                        p.SwiftCode.ToLower().Contains(ts.ToLower()) ||
                        p.Headquarters.ToLower().Contains(ts.ToLower()) ||
                        p.Description.ToLower().Contains(ts.ToLower()));
                }
                query = query.Where(predicate);
            }

            // With a blank sort or "-LastModifiedOnDate", banks are ordered by Code and then Name,
            // and an empty sortCriteria goes to the paging call.
            string sortCriteria = string.Empty;
            if (string.IsNullOrWhiteSpace(q.Sort) || q.Sort.Equals("-LastModifiedOnDate"))
            {
                query = query.OrderBy(x => x.Code).ThenBy(x => x.Name);
            }
            else
            {
                sortCriteria = QueryUtils.FormatSortInput(q.Sort);
            }
            return await query.GetPagedAsync(q.CurrentPage.Value, q.PageSize.Value, sortCriteria);
        }
        /// <summary>
        /// Deleted banks are filtered out here, so after DeleteAsync clears the key, the next call
        /// finds nothing for that code.
        /// </summary>
        public async Task<Bank> GetAsync(string code)
        {
            var cacheKey = BuildCacheKey(code);
            return await _cacheService.GetOrCreate(cacheKey, async () =>
            {
                return await _dataContext.Banks.FirstOrDefaultAsync(x => x.Code == code && x.IsDeleted == false);
            });
        }



        /// <summary>
        /// The code argument names the stored bank and bank.Code gives its new code, so passing "A"
        /// with bank.Code "B" renames A to B. A blank bank.Code throws before any database work.
        /// </summary>
        public async Task<Bank> SaveAsync(string code, Bank bank, Guid actorId)
        {
            if (string.IsNullOrWhiteSpace(bank.Code))
            {
                throw new ArgumentException("CodeMissing");
            }

            // The lookup uses the code argument and, unlike GetAsync, finds a soft-deleted bank
            // too, so that saving its code revives it; the cache is cleared for both codes.
            Bank b = await _dataContext.Banks.FirstOrDefaultAsync(x => x.Code == code);
            if (b == null)
            {
                // A new bank gets both audit pairs from the same actor, and IsDeleted is set to
                // false whatever the caller sent.
                bank.IsDeleted = false;
                bank.CreatedByUserId = actorId;
                bank.CreatedOnDate = DateTime.Now;
                bank.LastModifiedByUserId = actorId;
                bank.LastModifiedOnDate = DateTime.Now;
                await _dataContext.Banks.AddAsync(bank);
            }
            else
            {
                // Every field is copied, nulls included, so an omitted value clears the stored
                // one; the creation audit fields keep their stored values.
                b.Code = bank.Code;
                b.Name = bank.Name;
                b.ShortName = bank.ShortName;
                b.EnName = bank.EnName;
                b.CountryCode = bank.CountryCode;
                b.NapasSupported = bank.NapasSupported;
                b.AtmBin = bank.AtmBin;
                b.SwiftCode = bank.SwiftCode;
                b.CharterCapital = bank.CharterCapital;
                b.Headquarters = bank.Headquarters;
                b.Website = bank.Website;
                b.Email = bank.Email;
                b.PhoneNumber = bank.PhoneNumber;
                b.Description = bank.Description;
                b.LastModifiedByUserId = actorId;
                b.LastModifiedOnDate = DateTime.Now;
                b.IsDeleted = false;
                _dataContext.Banks.Update(b);
            }

            await _dataContext.SaveChangesAsync();
            // For the rename above, this removes "bank-A" and "bank-B". If the save throws, no key
            // is removed.
            InvalidCache(code);
            InvalidCache(bank.Code);
            // Returns the tracked stored bank when one was updated, otherwise the instance that
            // was added.
            return b ?? bank;
        }

        /// <summary>
        /// The lookup does not filter on IsDeleted, so deleting a bank that is already deleted
        /// succeeds again and refreshes its modification stamp. An unknown code throws
        /// ArgumentException.
        /// </summary>
        public async Task<Bank> DeleteAsync(string code,Guid actorId)
        {
             Bank updatedbank = await _dataContext.Banks.FirstOrDefaultAsync(x => x.Code == code);
            if (updatedbank == null)
            {
                throw new ArgumentException(IBankRepository.Message_BankNotFound);
            }
            updatedbank.IsDeleted = true;
            updatedbank.LastModifiedByUserId = actorId;
            updatedbank.LastModifiedOnDate = DateTime.Now;
            _dataContext.Banks.Update(updatedbank);
            await _dataContext.SaveChangesAsync();
            InvalidCache(updatedbank.Code);

            return updatedbank;
        }

        private void InvalidCache(string code)
        {
            var key = BuildCacheKey(code);
            _cacheService.Remove(key);
        }

        private string BuildCacheKey(string code) => CachePrefix + code;
    }
}
