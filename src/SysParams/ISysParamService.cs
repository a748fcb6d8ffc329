/*
 * Declares the service that callers use to read and change one application's system parameters.
 * Beyond the repository's members, it adds ListSysParamsByCategoryAsync to fetch a whole category
 * at once. Its SaveAsync returns a SysParamModel that carries the category key, not the bare
 * entity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;

namespace GALREVAN.Dictionary.Business.SysParams
{
    public interface ISysParamService
    {
        public const string Message_SysParamNotFound = "SysParamNotFound";
        /// <summary>
        /// These are type strings; Type_UiSettings holds the same value as
        /// ISysParamCategoryRepository.Category_UISettings.
        /// </summary>
        public const string Type_System = "system";
        public const string Type_FileLabels = "file-labels";
        public const string Type_WorkLabels = "work-labels";
        public const string Type_ContactLabels = "contact-labels";
        public const string Type_FaqLabels = "faq-labels";
        public const string Type_UiSettings = "ui-settings";

        /// <summary>
        /// The category is named by its key, not its id, and the result is a flat list with no
        /// paging data.
        /// </summary>
        Task<IEnumerable<SysParamModel>> ListSysParamsByCategoryAsync(Guid applicationId, string categoryKey);
        Task<Pagination<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel queryModel);
        Task<SysParam> FindAsync(Guid applicationId, Guid id);
        Task<SysParam> FindByKeyAsync(Guid applicationId, string paramKey);
        Task<SysParam> FindByValueAsync(Guid applicationId, string paramValue);

        /// <summary>
        /// Unlike the repository's SaveAsync, this returns a model with CategoryKey filled in from
        /// the parameter's category.
        /// </summary>
        Task<SysParamModel> SaveAsync(Guid applicationId, SysParam sysParam, Guid actor);

        Task<SysParam> DeleteAsync(Guid applicationId, Guid id, Guid actor);

        Task<IEnumerable<SysParam>> DeleteManyAsync(Guid applicationId, IEnumerable<Guid> deleteIds, Guid actor);
    }
}
