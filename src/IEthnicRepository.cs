/*
 * Async contract for ethnic records, shaped like ICustomsBranchRepository: a filtered page, a page
 * of active entries, lookup by Guid id, save, and bulk delete by id array returning a bool.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface IEthnicRepository
    {
        Task<Pagination<Ethnic>> GetFilterAsync(EthnicQueryModel queryModel);

        Task<Pagination<Ethnic>> GetAllActiveAsync();

        Task<Ethnic> GetAsync(Guid id);

        Task<Ethnic> SaveAsync(Ethnic model);

        Task<bool> DeleteAsync(Guid[] deleteIds);
    }
}
