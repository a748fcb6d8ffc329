/*
 * Read-only contract with one call: a Pagination page of active Gender entries, taking no query
 * parameters.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Framework.Common.Responses;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface IGenderRepository
    {
        Task<Pagination<Gender>> GetAllActiveAsync();
    }
}
