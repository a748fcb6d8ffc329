/*
 * Read-only async contract that returns a Pagination page of provinces selected by a
 * ProvinceQueryModel.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface IProvinceRepository
    {
        Task<Pagination<Province>> GetAllAsync(ProvinceQueryModel queryModel);
    }
}
