/*
 * Declares the storage contract for car brands: a paged listing from a query model, a lookup by id
 * or by code that may return null, and saving or deleting with the acting user's id passed along.
 */
using GALREVAN.Dictionary.Entities;
using System;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.CarBrands;

public interface ICarBrandRepository
{
    public const string Message_CarBrandNotFound = "CarBrandNotFound";

    Task<Pagination<Entities.CarBrand>> GetAllAsync(CarBrandQueryModel queryModel);
    Task<Entities.CarBrand?> FindAsync(Guid id);
    Task<Entities.CarBrand?> FindAsync(string code);
    Task<Entities.CarBrand> SaveAsync(Entities.CarBrand carBrand, Guid actorId);
    Task<Entities.CarBrand> DeleteAsync(Guid id, Guid actorId);
}
