/*
 * Stores and queries system parameter categories per application through the EF Core context, with
 * a cache in front of the lookup by application and id. Reads build a filtered and sorted query
 * and then page it. SaveAsync either inserts a new category or copies fields onto the stored one,
 * and the delete methods mark rows as deleted instead of removing them. Each write method also
 * removes the cache entry for the ids it touches, so the next cached lookup goes back to the
 * database. Before an insert or update, IsKeyAvailable checks that no other non-deleted category
 * in the application uses the key.
 */
using AutoMapper;
using GALREVAN.Dictionary.DB;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Framework.DB.Extensions;
using GALREVAN.Framework.Services.Cache;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business.SysParams
{
    public class SysParamCategoryRepository : ISysParamCategoryRepository
    {
        /// <summary>
        /// Prefix of every cache key this class builds; BuildCacheKey appends the application id
        /// and the category id.
        /// </summary>
        private const string CachePrefix = "SysParamCategory-";
        private readonly DictionaryDbContext _dataContext;
        private readonly ICacheService _cacheService;

        public SysParamCategoryRepository(
            DictionaryDbContext dataContext,
            ICacheService cacheService)
        {
            _dataContext = dataContext;
            _cacheService = cacheService;
        }

        public async Task<Pagination<SysParamCategoryModel>> GetAllAsync(Guid applicationId, SysParamCategoryQueryModel queryModel)
        {
            // Every query is limited to the given application before any optional filter is
            // applied.
            var query = _dataContext.SysParamCategories.Where(q => q.ApplicationId == applicationId);

            if (queryModel.IsActive.HasValue)
            {
                query = query.Where(q => q.IsActive == queryModel.IsActive.Value);
            }
            // When IsDeleted is not given, deleted categories are hidden; passing true lists only
            // deleted ones.
            if (queryModel.IsDeleted.HasValue)
            {
                query = query.Where(q => q.IsDeleted == queryModel.IsDeleted.Value);
            }
            else
            {
                query = query.Where(q => q.IsDeleted == false);
            }

            // Terms are joined with OR: a category matches if its Key or Value contains any one
            // term, ignoring case. Example: the terms "tax" and "fee" match both the key
            // "TAX_RATE" and the key "late_fee".
            if (queryModel.ListTextSearch != null && queryModel.ListTextSearch.Any())
            {
                var predicate = PredicateBuilder.New<SysParamCategory>();
                foreach (var textSearch in queryModel.ListTextSearch)
                {
                    predicate = predicate.Or(x => x.Key.ToLower().Contains(textSearch.ToLower())
                                                    || x.Value.ToLower().Contains(textSearch.ToLower()));
                }
                query = query.Where(predicate);
            }

            if (!string.IsNullOrWhiteSpace(queryModel.FullTextSearch))
            {
                query = query.Where(x => x.Key.Contains(queryModel.FullTextSearch)
                        || x.Value.ToLower().Contains(queryModel.FullTextSearch.ToLower()));
            }

            var sortQuery = string.Empty;
            // With no sort, or the sort "-LastModifiedOnDate", rows are ordered by Order then
            // Value and sortQuery is passed empty. Any other sort text is passed through
            // QueryUtils.FormatSortInput.
            if (string.IsNullOrWhiteSpace(queryModel.Sort) || queryModel.Sort.Equals("-LastModifiedOnDate"))
            {
                query = query.OrderBy(x => x.Order)
                     .ThenBy(x => x.Value);
            }
            else
            {
                sortQuery = QueryUtils.FormatSortInput(queryModel.Sort);
            }
            // CurrentPage and PageSize are nullable, and reading .Value throws
            // InvalidOperationException if either is null, so callers must set both.
            var pagedResult = await query.GetPagedAsync(queryModel.CurrentPage.Value, queryModel.PageSize.Value, sortQuery);
            return AutoMapperUtils.AutoMap<SysParamCategory, SysParamCategoryModel>(pagedResult);
        }

        public async Task<SysParamCategory> FindAsync(Guid id)
        {
            // Uncached lookup by id alone, across all applications and including deleted rows.
            return await _dataContext.SysParamCategories.FirstOrDefaultAsync(x => x.Id.Equals(id));
        }

        public async Task<SysParamCategory> FindAsync(Guid applicationId, Guid id)
        {
            // Cached per application and id. SaveAsync, DeleteAsync and DeleteManyAsync remove
            // this same key, so later reads fetch the row again.
            var cacheKey = BuildCacheKey(applicationId, id);
            return await _cacheService.GetOrCreate(cacheKey, async () =>
            {
                return await _dataContext.SysParamCategories.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Id == id);
            });
        }

        public async Task<SysParamCategory> FindAsync(Guid applicationId, string key)
        {
            // Uncached, and deleted rows are not excluded, so this can return a soft-deleted
            // category with the key.
            return await _dataContext.SysParamCategories.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Key == key);
        }
        
        public async Task<SysParamCategory> SaveAsync(Guid applicationId, SysParamCategory category, Guid actorId)
        {
            // Key and Value must be non-blank; the exception messages are short codes such as
            // "KeyMissing".
            if (string.IsNullOrWhiteSpace(category.Key))
            {
                throw new ArgumentException("KeyMissing");
            }
            if (string.IsNullOrWhiteSpace(category.Value))
            {
                throw new ArgumentException("ValueMissing");
            }

            // Whether to insert or update depends on whether a row with this Id exists in the same
            // application. An empty Id, or an Id from another application, leads to an insert with
            // a fresh Id.
            var exist = await _dataContext.SysParamCategories.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Id == category.Id);
            if (exist == null)
            {
                // For a new row, any non-deleted category with the same key blocks the insert.
                var isKeyAvailable = await IsKeyAvailable(applicationId, category.Key);
                if (!isKeyAvailable)
                {
                    throw new ArgumentException("KeyExists");
                }

                // The caller's Id is replaced, so the returned object carries the newly generated
                // Id.
                category.Id = Guid.NewGuid();
                category.ApplicationId = applicationId;
                category.CreatedByUserId = actorId;
                category.LastModifiedByUserId = actorId;
                category.CreatedOnDate = DateTime.Now;
                category.LastModifiedOnDate = DateTime.Now;
                await _dataContext.SysParamCategories.AddAsync(category);
            }
            else
            {
                // On update the key may still belong to this same category; the check fails only
                // when another non-deleted category holds it.
                var isKeyAvailable = await IsKeyAvailable(applicationId, category.Key, category.Id);
                if (!isKeyAvailable)
                {
                    throw new ArgumentException("KeyExists");
                }

                // Only these fields are copied; the stored row keeps its CreatedOnDate,
                // CreatedByUserId and IsDeleted.
                exist.ApplicationId = applicationId;
                exist.Key = category.Key;
                exist.Value = category.Value;
                exist.Note = category.Note;
                exist.IsActive = category.IsActive;
                exist.Order = category.Order;
                exist.LastModifiedByUserId = actorId;
                exist.LastModifiedOnDate = DateTime.Now;
                _dataContext.SysParamCategories.Update(exist);
            }            
            await _dataContext.SaveChangesAsync();
            // The cache entry is removed only after SaveChangesAsync, so an exception while saving
            // leaves it in place.
            InvalidCache(applicationId, category.Id);
            // The returned object is the caller's instance, not the tracked row that was updated.
            return category;
        }

        public async Task<SysParamCategory> DeleteAsync(Guid applicationId, Guid id, Guid actorId)
        {
            // Goes through the cached lookup, so the entity may come from the cache rather than
            // from this context; Update marks it modified in this context.
            var exist = await FindAsync(applicationId, id);
            if (exist == null)
            {
                throw new ArgumentException(ISysParamCategoryRepository.Message_CategoryNotFound);
            }
            // Soft delete: the row stays in the table with IsDeleted set.
            exist.IsDeleted = true;
            _dataContext.SysParamCategories.Update(exist);
            await _dataContext.SaveChangesAsync();
            InvalidCache(applicationId, exist.Id);
            return exist;
        }

        public async Task<IEnumerable<SysParamCategory>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId)
        {
            var deletedParams = new List<SysParamCategory>();
            foreach (var id in deleteIds)
            {
                var category = await FindAsync(applicationId, id);
                // The cache entry is removed before the null check, so it is dropped even for an
                // id that then throws.
                InvalidCache(applicationId, id);
                if (category == null)
                {
                    // One missing id stops the batch before SaveChangesAsync, so this call saves
                    // none of the deletions.
                    throw new ArgumentException("IdMissing");
                }
                category.IsDeleted = true;
                category.LastModifiedByUserId = actorId;
                category.LastModifiedOnDate = DateTime.Now;
                _dataContext.SysParamCategories.Update(category);
                deletedParams.Add(category);
            }
            // All marked rows are written in a single SaveChangesAsync call.
            await _dataContext.SaveChangesAsync();
            return deletedParams;
        }

        /// <summary>
        /// Checks key uniqueness within one application among non-deleted rows. Example: if
        /// category X holds key "A", the result is false with no catId, true with catId X and false
        /// with any other catId. A key held only by deleted rows gives true.
        /// </summary>
        public virtual async Task<bool> IsKeyAvailable(Guid applicationId, string key, Guid? catId = null)
        {
            var DbData = await _dataContext.SysParamCategories
               .Where(w => w.ApplicationId == applicationId
                    && w.Key == key
                    && w.IsDeleted == false)
               .FirstOrDefaultAsync();

            if (DbData == null)
            {
                return true;
            }
            else if (!catId.HasValue)
            {
                return false;
            }
            else
            {
                return DbData.Id == catId.Value;
            }
        }

        private void InvalidCache(Guid applicationId, Guid id)
        {
            var cacheKey = BuildCacheKey(applicationId, id);
            _cacheService.Remove(cacheKey);
        }
        /// <summary>
        /// The format is "SysParamCategory-{applicationId}-{id}". Both the cached FindAsync and
        /// InvalidCache use it, so they address the same entry.
        /// </summary>
        private string BuildCacheKey(Guid applicationId, Guid id)
        {
            return $"{CachePrefix}{applicationId}-{id}";
        }
    }
}
