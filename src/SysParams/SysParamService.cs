/*
 * Puts validation and model shaping on top of the system-parameter and category repositories. Most
 * reads and deletes pass straight through to the parameter repository. SaveAsync checks the key
 * and value, then saves through the repository. It then loads the saved parameter's category to
 * build the model it returns. ListSysParamsByCategoryAsync reuses GetAllAsync with a single
 * oversized page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Common.Responses;
using System.Text.RegularExpressions;

namespace GALREVAN.Dictionary.Business.SysParams
{
    public class SysParamService : ISysParamService
    {
        private const string CachePrefix = "SysParam-";
        private readonly ISysParamRepository _sysParamRepository;
        private readonly ISysParamCategoryRepository _sysParamCategoryRepository;

        public SysParamService(ISysParamRepository sysParamRepository, ISysParamCategoryRepository sysParamCategoryRepository)
        {
            this._sysParamRepository = sysParamRepository;
            this._sysParamCategoryRepository = sysParamCategoryRepository;
        }

        public async Task<IEnumerable<SysParamModel>> ListSysParamsByCategoryAsync(Guid applicationId, string categoryKey)
        {
            // Asks for page 1 with up to 9999 rows so that a category comes back in one call; a
            // category with more matching rows yields only its first 9999.
            var queryModel = new SysParamQueryModel()
            {
                PageSize = 9999,
                CurrentPage = 1,
                CategoryKey = categoryKey,
                ApplicationId = applicationId
            };
            var sysParamPage = await GetAllAsync(applicationId, queryModel);
            // Only the page's Content is returned, so the paging totals are dropped.
            return sysParamPage.Content;
        }

        public async Task<Pagination<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel queryModel)
        {
            return await _sysParamRepository.GetAllAsync(applicationId, queryModel);
        }

        public async Task<SysParam> FindAsync(Guid applicationId, Guid id)
        {
            return await _sysParamRepository.FindAsync(applicationId, id);
        }

        public async Task<SysParam> FindByKeyAsync(Guid applicationId, string paramKey)
        {
            return await _sysParamRepository.FindByKeyAsync(applicationId, paramKey);
        }

        public async Task<SysParam> FindByValueAsync(Guid applicationId, string paramValue)
        {
            return await _sysParamRepository.FindByValueAsync(applicationId, paramValue);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure throws ArgumentException with a
        /// message code: KeyMissing, KeyWrongFormat, ValueMissing, then KeyExists. Nothing is saved
        /// unless all four pass.
        /// </summary>
        public virtual async Task<SysParamModel> SaveAsync(Guid applicationId, SysParam sysParam, Guid actorId)
        {
            // Validate
            if (string.IsNullOrWhiteSpace(sysParam.Key))
            {
                throw new ArgumentException("KeyMissing");
            }
            // Allows only ASCII letters, digits, underscore and hyphen. For example,
            // "max_upload-size" passes, while "max.size" or "a b" fails. The pattern would also
            // match an empty key, but the whitespace check above has already rejected that case.
            Regex regEx = new Regex("^[a-zA-Z0-9_\\-]*$");
            if (!regEx.IsMatch(sysParam.Key))
            {
                throw new ArgumentException("KeyWrongFormat");
            }
            // A whitespace-only value such as "  " counts as missing.
            if (string.IsNullOrWhiteSpace(sysParam.Value))
            {
                throw new ArgumentException("ValueMissing");
            }
            // Runs after the format checks, so a missing or malformed key never reaches the
            // repository lookup.
            if (!await IsKeyAvailable(applicationId, sysParam.Key, sysParam.Id))
            {
                throw new ArgumentException("KeyExists");
            }

            var sysParamEntity = await _sysParamRepository.SaveAsync(applicationId, sysParam, actorId);
            // Reads the category through the CategoryId on the entity the repository returned, not
            // on the input parameter.
            var sysParamCategoryEntity = await _sysParamCategoryRepository.FindAsync(sysParamEntity.CategoryId);

            var sysParamModel = AutoMapperUtils.AutoMap<SysParam, SysParamModel>(sysParamEntity);
            // CategoryKey is set from the loaded category entity.
            sysParamModel.CategoryKey = sysParamCategoryEntity.Key;

            return sysParamModel;
        }

        public virtual async Task<SysParam> DeleteAsync(Guid applicationId, Guid id, Guid actorId)
        {
            return await _sysParamRepository.DeleteAsync(applicationId, id, actorId);
        }

        public virtual async Task<IEnumerable<SysParam>> DeleteManyAsync(Guid applicationId, IEnumerable<Guid> deleteIds, Guid actorId)
        {
            return await _sysParamRepository.DeleteManyAsync(applicationId, deleteIds, actorId);
        }

        /// <summary>
        /// This method is public and virtual but is not part of ISysParamService. SaveAsync calls
        /// it, so an override changes the KeyExists check.
        /// </summary>
        public virtual async Task<bool> IsKeyAvailable(Guid applicationId, string key, Guid? sysParamId)
        {
            return await _sysParamRepository.IsKeyAvailable(applicationId, key, sysParamId);
        }
    }
}
