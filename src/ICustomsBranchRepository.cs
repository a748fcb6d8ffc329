/*
 * Async contract for customs branches: a page filtered by CustomsBranchQueryModel, a parameterless
 * page of active branches, lookup by Guid id, save, and bulk delete.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ICustomsBranchRepository
    {
        Task<Pagination<CustomsBranch>> GetFilterAsync(CustomsBranchQueryModel queryModel);

        Task<Pagination<CustomsBranch>> GetAllActiveAsync();

        Task<CustomsBranch> GetByIdAsync(Guid id);

        Task<CustomsBranch> SaveAsync(CustomsBranch model);

        /// <summary>
        /// Takes an array of ids and reports only a bool, not the removed entities.
        /// </summary>
        Task<bool> DeleteAsync(Guid[] deleteIds);
    }
}
