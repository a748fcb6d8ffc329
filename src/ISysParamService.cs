/*
 * Service-level contract for system parameters that mirrors the query, find, delete and
 * bulk-delete signatures of ISysParamRepository, adds a listing by category key and leaves out the
 * key availability check. SaveAsync here returns a SysParamModel instead of the SysParam entity.
 * The Type_ constants are string keys exposed on the interface for callers, and
 * Message_SysParamNotFound has the same value as the repository's constant of that name.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ISysParamService
    {
        public const string Message_SysParamNotFound = "SysParamNotFound";

        public const string Type_System = "system";

        public const string Type_FileLabels = "file-labels";

        public const string Type_WorkLabels = "work-labels";

        public const string Type_ContactLabels = "contact-labels";

        public const string Type_FaqLabels = "faq-labels";

        /// <summary>
        /// Same value as ISysParamCategoryRepository.Category_UISettings.
        /// </summary>
        public const string Type_UiSettings = "ui-settings";

        /// <summary>
        /// Unpaged, unlike GetAllAsync, and selected by a string category key rather than a query
        /// model.
        /// </summary>
        Task<IEnumerable<SysParamModel>> ListSysParamsByCategoryAsync(Guid applicationId, string categoryKey);

        Task<Pagination<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel queryModel);

        Task<SysParam> FindAsync(Guid applicationId, Guid id);

        Task<SysParam> FindByKeyAsync(Guid applicationId, string paramKey);

        Task<SysParam> FindByValueAsync(Guid applicationId, string paramValue);

        Task<SysParamModel> SaveAsync(Guid applicationId, SysParam sysParam, Guid actor);

        Task<SysParam> DeleteAsync(Guid applicationId, Guid id, Guid actor);

        Task<IEnumerable<SysParam>> DeleteManyAsync(Guid applicationId, IEnumerable<Guid> deleteIds, Guid actor);
    }
}
