/*
 * Declares the persistence contract for system parameters, with every call scoped by application
 * id: paged query, lookup by id, key or value, save, single or bulk delete, and a key-availability
 * check. SysParamService forwards to these members and calls IsKeyAvailable before SaveAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;

namespace GALREVAN.Dictionary.Business.SysParams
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
        /// SysParamService passes the parameter's own Id here along with the key; the nullable type
        /// lets a call be made with no id.
        /// </summary>
        Task<bool> IsKeyAvailable(Guid applicationId, string key, Guid? sysParamId);
    }
}
