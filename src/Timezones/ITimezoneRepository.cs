/*
 * Declares storage for timezones: a paged listing, a lookup by id or by code, and save and delete
 * operations that take the acting user's id, with delete keyed by timezone code rather than id.
 */
using GALREVAN.Dictionary.Entities;
using System;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Dictionary.Business.Timezones;

public interface ITimezoneRepository
{
    public const string Message_TimezoneNotFound = "TimezoneNotFound";

    Task<Pagination<Entities.Timezone>> GetAllAsync(TimezoneQueryModel queryModel);
    Task<Entities.Timezone?> FindAsync(Guid id);
    Task<Entities.Timezone?> FindAsync(string timezoneCode);
    Task<Entities.Timezone> SaveAsync(Entities.Timezone timezone, Guid actorId);
    Task<Entities.Timezone> DeleteAsync(string timezoneCode, Guid actorId);
}
