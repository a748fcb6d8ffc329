/*
 * Async contract for system parameter categories scoped by an application id. The paged query
 * yields SysParamCategoryModel projections, while lookups, saves and deletes work on the
 * SysParamCategory entity; save, delete and bulk delete also take an actor id.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ISysParamCategoryRepository
    {
        public const string Message_CategoryNotFound = "CategoryNotFound";

        /// <summary>
        /// Its value matches ISysParamService.Type_UiSettings.
        /// </summary>
        public const string Category_UISettings = "ui-settings";

        Task<Pagination<SysParamCategoryModel>> GetAllAsync(Guid applicationId, SysParamCategoryQueryModel queryModel);

        /// <summary>
        /// The only FindAsync overload that takes no application id.
        /// </summary>
        Task<SysParamCategory> FindAsync(Guid id);

        Task<SysParamCategory> FindAsync(Guid applicationId, Guid id);

        Task<SysParamCategory> FindAsync(Guid applicationId, string key);

        Task<SysParamCategory> SaveAsync(Guid applicationId, SysParamCategory category, Guid actorId);

        Task<SysParamCategory> DeleteAsync(Guid applicationId, Guid id, Guid actorId);

        Task<IEnumerable<SysParamCategory>> DeleteManyAsync(Guid applicationId, Guid[] deleteIds, Guid actorId);
    }
}
