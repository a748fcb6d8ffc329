/*
 * Stores and queries system parameters per application through the EF Core context. GetAllAsync
 * joins each parameter to its category and projects straight into SysParamModel, then filters,
 * sorts and pages that projection. SaveAsync inserts or updates depending on whether the Id is
 * found in the application, after IsKeyAvailable confirms that no other non-deleted parameter uses
 * the key. The delete methods set IsDeleted instead of removing rows. The cache service is only
 * used here to remove entries keyed by parameter id; no method in this class reads from it.
 */
using GALREVAN.Dictionary.DB;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Framework.DB.Extensions;
using GALREVAN.Framework.Services.Cache;
using AutoMapper;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business.SysParams
{
    public class SysParamRepository: ISysParamRepository
    {
        /// <summary>
        /// Keys built with this prefix hold only the parameter id, not the application id.
        /// </summary>
        private const string CachePrefix = "SysParam-";
        private readonly DictionaryDbContext _dataContext;
        private readonly ICacheService _cacheService;

        public SysParamRepository(
            DictionaryDbContext dataContext,
            ICacheService cacheService)
        {
            _dataContext = dataContext;
            _cacheService = cacheService;
        }

        public async Task<Pagination<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel queryModel)
        {
            // Inner join on CategoryId, so parameters whose category row is missing never appear.
            // The category supplies its Value as Category and its Key as CategoryKey, which the
            // filters and the default sort below use.
            var query = _dataContext.SysParams.AsQueryable().Join(_dataContext.SysParamCategories.AsQueryable(), p => p.CategoryId, pcat => pcat.Id,
                  (p, pcat) => new SysParamModel
                  {
                      Id = p.Id,
                      IsActive = p.IsActive,
                      Order = p.Order,
                      Category = pcat.Value,
                      ParentId = p.ParentId,
                      CategoryId = p.CategoryId,
                      CategoryKey = pcat.Key,
                      IsDeleted = p.IsDeleted,
                      Keywords = p.Keywords,
                      Key = p.Key,
                      Value = p.Value,
                      Note = p.Note,
                      Color = p.Color,
                      ApplicationId = p.ApplicationId,
                      ConditionFrom = p.ConditionFrom,
                      ConditionTo = p.ConditionTo,
                      ValueFrom = p.ValueFrom,
                      ValueTo = p.ValueTo,
                  });

            // ParentApplicationId takes precedence over ApplicationId. The applicationId argument
            // is used only when the query model gives neither.
            if (queryModel.ParentApplicationId.HasValue)
            {
                query = query.Where(q => q.ApplicationId == queryModel.ParentApplicationId.Value);
            }
            else if(queryModel.ApplicationId.HasValue)
            {
                query = query.Where(q => q.ApplicationId == queryModel.ApplicationId.Value);
            }
            else
            {
                query = query.Where(q => q.ApplicationId == applicationId);
            }
            

            // Exact match on the category key taken from the join.
            if (!string.IsNullOrEmpty(queryModel.CategoryKey))
            {
                query = query.Where(q => q.CategoryKey == queryModel.CategoryKey);
            }

            if (queryModel.IsActive.HasValue)
            {
                query = query.Where(q => q.IsActive == queryModel.IsActive.Value);
            }
            // ParentId narrows the result to the children of one parameter.
            if (queryModel.ParentId.HasValue)
            {
                query = query.Where(q => q.ParentId == queryModel.ParentId.Value);
            }

            // Deleted parameters are hidden unless IsDeleted is given. Only the parameter's own
            // flag is tested, not the joined category's.
            if (queryModel.IsDeleted.HasValue)
            {
                query = query.Where(q => q.IsDeleted == queryModel.IsDeleted.Value);
            }
            else
            {
                query = query.Where(q => q.IsDeleted == false);
            }

            // A single search text matches when any of CategoryKey, Key, Value or Note contains
            // it.
            if (!string.IsNullOrEmpty(queryModel.FullTextSearch))
            {
                query = query.Where(x => x.CategoryKey.Contains(queryModel.FullTextSearch)
                        || x.Key.Contains(queryModel.FullTextSearch)
                        || x.Value.Contains(queryModel.FullTextSearch)
                        || x.Note.Contains(queryModel.FullTextSearch));
            }

            if (queryModel.ListTextSearch != null && queryModel.ListTextSearch.Any())
            {
                var predicate = PredicateBuilder.New<SysParamModel>();
                foreach (var textSearch in queryModel.ListTextSearch)
                {
                    predicate.Or(x => x.CategoryKey.Contains(textSearch)
                        || x.Key.Contains(textSearch)
                        || x.Value.Contains(textSearch)
                        || x.Note.Contains(textSearch));
                }
                query = query.Where(predicate);
            }

            var sortQuery = string.Empty;
            // By default rows are grouped by category key, then ordered by Order and then by
            // Value. "-LastModifiedOnDate" is treated the same as no sort.
            if (string.IsNullOrWhiteSpace(queryModel.Sort) || queryModel.Sort.Equals("-LastModifiedOnDate"))
            {
                query = query.OrderBy(x => x.CategoryKey)
                     .ThenBy(x => x.Order)
                     .ThenBy(x => x.Value);
            }
            else
            {
                sortQuery = QueryUtils.FormatSortInput(queryModel.Sort);
            }
            // Rows are already SysParamModel from the projection, so no mapping step follows.
            // CurrentPage and PageSize must be set, since .Value throws on null.
            return await query.GetPagedAsync(queryModel.CurrentPage.Value, queryModel.PageSize.Value, sortQuery);
        }

        public async Task<SysParam> FindAsync(Guid applicationId, Guid id)
        {
            // Deleted rows are included; SaveAsync and both delete methods use this lookup.
            return await _dataContext.SysParams.Where(x => x.ApplicationId == applicationId && x.Id == id).FirstOrDefaultAsync();
        }

        public async Task<SysParam> FindByKeyAsync(Guid applicationId, string paramKey)
        {
            // Returns the first match, which may be a soft-deleted row.
            return await _dataContext.SysParams.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Key == paramKey);
        }

        public async Task<SysParam> FindByValueAsync(Guid applicationId, string paramValue)
        {
            // Both sides are trimmed before comparing, so the input " 5 " finds a stored "5".
            return await _dataContext.SysParams.FirstOrDefaultAsync(x => x.ApplicationId == applicationId && x.Value.Trim() == paramValue.Trim());
        }

        public virtual async Task<SysParam> SaveAsync(Guid applicationId, SysParam sysParam, Guid actorId)
        {
            if (string.IsNullOrWhiteSpace(sysParam.Key))
            {
                throw new ArgumentException("KeyMissing");
            }
            if (string.IsNullOrWhiteSpace(sysParam.Value))
            {
                throw new ArgumentException("ValueMissing");
            }

            // The existing row is looked up within the application regardless of IsDeleted, so
            // saving with the Id of a deleted parameter updates that row.
            var updatedSysParam = await FindAsync(applicationId, sysParam.Id);
            if (updatedSysParam == null)
            {
                // For a new parameter, any non-deleted parameter with this key in the application
                // blocks the insert.
                var isKeyAvailable = await IsKeyAvailable(applicationId, sysParam.Key);
                if (!isKeyAvailable)
                {
                    throw new ArgumentException("KeyExists");
                }

                // The caller's Id is discarded; InvalidCache and the caller see the generated Id
                // afterwards.
                sysParam.Id = Guid.NewGuid();
                sysParam.ApplicationId = applicationId;
                sysParam.CreatedByUserId = actorId;
                sysParam.CreatedOnDate = DateTime.Now;
                sysParam.LastModifiedByUserId = actorId;
                sysParam.LastModifiedOnDate = DateTime.Now;
                await _dataContext.SysParams.AddAsync(sysParam);
            }
            else
            {
                // The stored row's own Id is passed, so an update may keep the same key.
                var isKeyAvailable = await IsKeyAvailable(applicationId, sysParam.Key, updatedSysParam.Id);
                if (!isKeyAvailable)
                {
                    throw new ArgumentException("KeyExists");
                }

                // Every editable field is copied from the input, IsDeleted included, so an update
                // can restore a deleted parameter. Creation fields keep their stored values.
                updatedSysParam.CategoryId = sysParam.CategoryId;
                updatedSysParam.Key = sysParam.Key;
                updatedSysParam.Value = sysParam.Value;
                updatedSysParam.Note = sysParam.Note;
                updatedSysParam.Color = sysParam.Color;
                updatedSysParam.IsActive = sysParam.IsActive;
                updatedSysParam.Order = sysParam.Order;
                updatedSysParam.IsDeleted = sysParam.IsDeleted;
                updatedSysParam.ParentId = sysParam.ParentId;
                updatedSysParam.ConditionFrom = sysParam.ConditionFrom;
                updatedSysParam.ConditionTo= sysParam.ConditionTo;
                updatedSysParam.ValueFrom= sysParam.ValueFrom;
                updatedSysParam.ValueTo = sysParam.ValueTo;

                updatedSysParam.Keywords = sysParam.Keywords;
                updatedSysParam.LastModifiedByUserId = actorId;
                updatedSysParam.LastModifiedOnDate = DateTime.Now;
                _dataContext.SysParams.Update(updatedSysParam);
            }
            await _dataContext.SaveChangesAsync();
            // Removes the "SysParam-{id}" entry only after a successful save. The caller's
            // instance is what gets returned.
            InvalidCache(sysParam.Id.ToString());
            return sysParam;
        }

        public virtual async Task<SysParam> DeleteAsync(Guid applicationId, Guid id, Guid actorId)
        {
            // A parameter not found within the application throws with the interface's message
            // constant.
            var sysParam = await FindAsync(applicationId, id);
            if (sysParam == null)
            {
                throw new ArgumentException(ISysParamRepository.Message_SysParamNotFound);
            }
            sysParam.IsDeleted = true;
            sysParam.LastModifiedByUserId = actorId;
            sysParam.LastModifiedOnDate = DateTime.Now;
            _dataContext.SysParams.Update(sysParam);
            await _dataContext.SaveChangesAsync();
            InvalidCache(sysParam.Id.ToString());
            return sysParam;
        }

        public virtual async Task<IEnumerable<SysParam>> DeleteManyAsync(Guid applicationId, IEnumerable<Guid> deleteIds, Guid actorId)
        {
            var deletedParams = new List<SysParam>();
            foreach (var id in deleteIds)
            {
                // A missing id throws before SaveChangesAsync, so this call saves none of the
                // batch.
                var updatedSysParam = await FindAsync(applicationId, id);
                if (updatedSysParam == null)
                {
                    throw new ArgumentException("IdMissing");
                }
                updatedSysParam.IsDeleted = true;
                updatedSysParam.LastModifiedByUserId = actorId;
                updatedSysParam.LastModifiedOnDate = DateTime.Now;
                _dataContext.SysParams.Update(updatedSysParam);
                deletedParams.Add(updatedSysParam);
            }
            // One SaveChangesAsync call writes all flagged rows together.
            await _dataContext.SaveChangesAsync();
            return deletedParams;
        }

        /// <summary>
        /// Returns true when no non-deleted parameter in the application has the key, or when the
        /// one found is sysParamId itself. A null or empty sysParamId counts as a new record, so
        /// any holder of the key makes the result false.
        /// </summary>
        public virtual async Task<bool> IsKeyAvailable(Guid applicationId, string key, Guid? sysParamId = null)
        {
            var DbData = await _dataContext.SysParams
                .Where(w => w.ApplicationId == applicationId
                     && w.Key == key
                     && w.IsDeleted == false)
                .FirstOrDefaultAsync();

            if (DbData == null)
            {
                return true;
            }
            else if (!sysParamId.HasValue || sysParamId == Guid.Empty)
            {
                return false;
            }
            else
            {
                return DbData.Id == sysParamId.Value;
            }
        }

        private void InvalidCache(string id)
        {
            var cacheKey = BuildCacheKey(id);
            _cacheService.Remove(cacheKey);
        }
        /// <summary>
        /// Builds "SysParam-{id}" from the id string; the application id is not part of the key.
        /// </summary>
        private string BuildCacheKey(string id)
        {
            return $"{CachePrefix}{id}";
        }
    }
}
