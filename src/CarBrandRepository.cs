/*
 * Stores car brand records in the dictionary database and caches lookups by id, but not by code.
 * GetAllAsync returns a filtered, paged listing of every brand, because brands have no deleted
 * flag. SaveAsync finds an existing brand by id and then by code. It either adds a new brand or
 * copies over only the values the caller supplied, and then clears the cache entry for the stored
 * id. DeleteAsync removes the row itself and clears the same key.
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
    public class CarBrandRepository : ICarBrandRepository
    {
        private const string CachePrefix = "CarBrand-";
        private readonly DictionaryDbContext _dataContext;
        private readonly ICacheService _cacheService;

        public CarBrandRepository(DictionaryDbContext dataContext, ICacheService cacheService)
        {
            _dataContext = dataContext;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Null paging values default to 20 and 1 and are written back into q. The search text and
        /// the term list are ANDed, while the terms in the list are ORed over Code, Name and
        /// Models.
        /// </summary>
        public async Task<Pagination<CarBrand>> GetAllAsync(CarBrandQueryModel q)
        {
            q.PageSize = q.PageSize.HasValue ? q.PageSize.Value : 20;
            q.CurrentPage = q.CurrentPage.HasValue ? q.CurrentPage.Value : 1;
            var query = _dataContext.CarBrands.AsQueryable();
            if (q.FullTextSearch != null && !string.IsNullOrEmpty(q.FullTextSearch))
            {
                query = query.Where(sp =>
                    (sp.Code.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Name.ToLower().Contains(q.FullTextSearch.ToLower()) ||
                    sp.Models.ToLower().Contains(q.FullTextSearch.ToLower()))
                );
            }

            if (q.ListTextSearch != null && q.ListTextSearch.Any())
            {
                var predicate = PredicateBuilder.New<CarBrand>();
                foreach (string ts in q.ListTextSearch)
                {
                    predicate.Or(p =>
                        p.Name.ToLower().Contains(ts.ToLower()) ||
                        p.Code.ToLower().Contains(ts.ToLower()) ||
                        p.Models.ToLower().Contains(ts.ToLower())
                    );
                }
                query = query.Where(predicate);
            }

            string sortCriteria = string.Empty;
            if (string.IsNullOrWhiteSpace(q.Sort) || q.Sort.Equals("-LastModifiedOnDate"))
            {
                // A blank sort or "-LastModifiedOnDate" gives Code-then-Name order and passes an
                // empty sortCriteria.
                query = query.OrderBy(x => x.Code).ThenBy(x => x.Name);
            }
            else
            {
                sortCriteria = QueryUtils.FormatSortInput(q.Sort);
            }
            return await query.GetPagedAsync(q.CurrentPage.Value, q.PageSize.Value, sortCriteria);
        }

        /// <summary>
        /// An uncached, untracked lookup that SaveAsync uses when no brand matches the id.
        /// </summary>
        public async Task<CarBrand> FindAsync(string code)
        {
            return await _dataContext.CarBrands.AsNoTracking().FirstOrDefaultAsync(x => x.Code == code);
        }

        /// <summary>
        /// Untracked, so the context does not follow the returned instance until SaveAsync attaches
        /// it with Update.
        /// </summary>
        public async Task<CarBrand> FindAsync(Guid id)
        {
            var cacheKey = BuildCacheKey(id);
            return await _cacheService.GetOrCreate(cacheKey, async () =>
            {
                return await _dataContext.CarBrands.AsNoTracking().FirstOrDefaultAsync(x => x.Id == id);
            });
        }




        public async Task<CarBrand> SaveAsync(CarBrand carBrand, Guid actorId)
        {
            if (string.IsNullOrWhiteSpace(carBrand.Code))
            {
                throw new ArgumentException("CodeMissing");
            }

            // The id is tried first, so a brand can change its code. The code match catches a
            // brand sent without its stored id.
            var found = await FindAsync(carBrand.Id);
            if (found == null)
            {
                found = await FindAsync(carBrand.Code);
            }
            if (found == null)
            {
                // A new brand gets a fresh Id when none was given and Order 0 when Order is null.
                if(carBrand.Id == Guid.Empty)
                {
                    carBrand.Id = Guid.NewGuid();
                }
                if (!carBrand.Order.HasValue)
                {
                    carBrand.Order = 0;
                }
                await _dataContext.CarBrands.AddAsync(carBrand);
            }
            else
            {
                if (!string.IsNullOrEmpty(carBrand.Code))
                {
                    found.Code = carBrand.Code;
                }
                // An empty Name, a null ModelLists or a null Order keeps the stored value, so a
                // save cannot clear these.
                if (!string.IsNullOrEmpty(carBrand.Name))
                {
                    found.Name = carBrand.Name;
                }
                if(carBrand.ModelLists != null)
                {
                    found.ModelLists = carBrand.ModelLists;
                }
                if (carBrand.Order.HasValue)
                {
                    found.Order = carBrand.Order;
                }
                // Update attaches the detached entity and marks all its properties as modified.
                _dataContext.CarBrands.Update(found);
            }

            await _dataContext.SaveChangesAsync();
            // The cache is cleared by the stored id, which differs from the incoming one when the
            // match was by code.
            InvalidCache(found?.Id ?? carBrand.Id);
            return found ?? carBrand;
        }

        /// <summary>
        /// The row is removed rather than flagged; an unknown id throws ArgumentException.
        /// </summary>
        public async Task<CarBrand> DeleteAsync(Guid id, Guid actorId)
        {
            var deletedCarBrand = await _dataContext.CarBrands.FirstOrDefaultAsync(x => x.Id == id);
            if (deletedCarBrand == null)
            {
                throw new ArgumentException(ICarBrandRepository.Message_CarBrandNotFound);
            }
            _dataContext.CarBrands.Remove(deletedCarBrand);
            await _dataContext.SaveChangesAsync();
            InvalidCache(deletedCarBrand.Id);

            return deletedCarBrand;
        }

        private void InvalidCache(Guid id)
        {
            var cacheKey = BuildCacheKey(id);
            _cacheService.Remove(cacheKey);
        }

        /// <summary>
        /// Guid.ToString() uses the hyphenated default format, so a key is "CarBrand-" followed by
        /// 36 characters.
        /// </summary>
        private string BuildCacheKey(Guid id)
            => CachePrefix + id.ToString();
    }
}
