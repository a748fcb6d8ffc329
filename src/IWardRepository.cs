/*
 * Read-only async contract that returns a Pagination page of wards selected by a WardQueryModel.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface IWardRepository
    {
        Task<Pagination<Ward>> GetAllAsync(WardQueryModel queryModel);
    }
}
