/*
 * Async contract for system parameters scoped by an application id: a paged query of SysParamModel
 * projections, lookups by id, key or value, save and delete with an actor id, and a key
 * availability check.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ISysParamRepository
    {
        public const string Message_SysParamNotFound = "SysParamNotFound";

        Task<Pagination<SysParamModel>> GetAllAsync(Guid applicationId, SysParamQueryModel queryModel);

        Task<SysParam> FindAsync(Guid applicationId, Guid id);

        Task<SysParam> FindByKeyAsync(Guid applicationId, string paramKey);

        Task<SysParam> FindByValueAsync(Guid applicationId, string paramValue);

        Task<SysParam> SaveAsync(Guid applicationId, SysParam sysParam, Guid actor);

        Task<SysParam> DeleteAsync(Guid applicationId, Guid id, Guid actor);

        Task<IEnumerable<SysParam>> DeleteManyAsync(Guid applicationId, IEnumerable<Guid> deleteIds, Guid actor);

        /// <summary>
        /// The nullable sysParamId lets callers run the check with or without an existing
        /// parameter's id.
        /// </summary>
        Task<bool> IsKeyAvailable(Guid applicationId, string key, Guid? sysParamId);
    }
}
