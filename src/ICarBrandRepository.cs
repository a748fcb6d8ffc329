/*
 * Async contract for car brand storage: a paged query through CarBrandQueryModel, lookups by Guid
 * id or string code, and save and delete calls that also receive an actor id.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ICarBrandRepository
    {
        /// <summary>
        /// An interface constant, so callers can read it as
        /// ICarBrandRepository.Message_CarBrandNotFound without any implementation.
        /// </summary>
        public const string Message_CarBrandNotFound = "CarBrandNotFound";

        Task<Pagination<CarBrand>> GetAllAsync(CarBrandQueryModel queryModel);

        Task<CarBrand> FindAsync(Guid id);

        Task<CarBrand> FindAsync(string code);

        Task<CarBrand> SaveAsync(CarBrand carBrand, Guid actorId);

        Task<CarBrand> DeleteAsync(Guid id, Guid actorId);
    }
}
