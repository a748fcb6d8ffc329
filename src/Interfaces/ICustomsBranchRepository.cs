/*
 * Declares storage for customs branches: a filtered listing and a parameterless active listing,
 * both able to return null, a lookup by id, a save, and bulk deletion by id array returning a
 * flag.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Interfaces;

public interface ICustomsBranchRepository
{
    Task<Pagination<Entities.CustomsBranch>?> GetFilterAsync(CustomsBranchQueryModel queryModel);

    Task<Pagination<Entities.CustomsBranch>?> GetAllActiveAsync();

    Task<Entities.CustomsBranch?> GetByIdAsync(Guid id);

    Task<Entities.CustomsBranch> SaveAsync(Entities.CustomsBranch model);

    Task<bool> DeleteAsync(Guid[] deleteIds);
}
