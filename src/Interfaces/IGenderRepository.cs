/*
 * Declares storage for genders: a paged listing without query input, a save, a lookup by id that
 * may return null, and bulk deletion by ids returning a flag.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Interfaces;

public interface IGenderRepository
{
    Task<Pagination<Entities.Gender>> GetAllActiveAsync();

    Task<Entities.Gender> SaveAsync(Entities.Gender gender);

    Task<Entities.Gender?> FindAsync(Guid id);

    Task<bool> DeleteAsync(Guid[] deleteIds);
}
