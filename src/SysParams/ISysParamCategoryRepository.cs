/*
 * Declares the storage contract for system-parameter categories: paged listing, lookup by id or
 * key, save, and single or bulk delete. Each member except one FindAsync overload is scoped by
 * application id, and every write takes the actor id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.SysParams
{
    public interface ISysParamCategoryRepository
    {
        public const string Message_CategoryNotFound = "CategoryNotFound";
        /// <summary>
        /// Holds the same string as ISysParamService.Type_UiSettings.
        /// </summary>
        public const string Category_UISettings = "ui-settings";

        Task<Pagination<SysParamCategoryModel>> GetAllAsync(Guid applicationId, SysParamCategoryQueryModel queryModel);

        /// <summary>
        /// Looks up by id with no application scope; SysParamService.SaveAsync uses it to read the
        /// saved parameter's category key.
        /// </summary>
        Task<SysParamCategory> FindAsync(Guid id);
        Task<SysParamCategory> FindAsync(Guid applicationId, Guid id);
        Task<SysParamCategory> FindAsync(Guid applicationId, string key);

        Task<SysParamCategory> SaveAsync(Guid applicationId, SysParamCategory category, Guid actorId);

        Task<SysParamCategory> DeleteAsync(Guid applicationId, Guid id, Guid actorId);

        Task<IEnumerable<SysParamCategory>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId);
    }
}
