/*
 * Declares storage for ethnic groups: a filtered listing and a parameterless active listing, both
 * of which may return null, a lookup by id, a save, and bulk deletion returning a flag.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Interfaces;

public interface IEthnicRepository
{
    Task<Pagination<Entities.Ethnic>?> GetFilterAsync(EthnicQueryModel queryModel);

    Task<Pagination<Entities.Ethnic>?> GetAllActiveAsync();

    Task<Entities.Ethnic?> GetAsync(Guid id);

    Task<Entities.Ethnic> SaveAsync(Entities.Ethnic model);

    Task<bool> DeleteAsync(Guid[] deleteIds);
}
