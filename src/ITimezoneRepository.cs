/*
 * Async contract for time zones: a paged query through TimezoneQueryModel, lookups by Guid id or
 * string code, and save and delete that take an actor id.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ITimezoneRepository
    {
        public const string Message_TimezoneNotFound = "TimezoneNotFound";

        Task<Pagination<Timezone>> GetAllAsync(TimezoneQueryModel queryModel);

        Task<Timezone> FindAsync(Guid id);

        Task<Timezone> FindAsync(string timezoneCode);

        Task<Timezone> SaveAsync(Timezone timezone, Guid actorId);

        /// <summary>
        /// Deletes by string code, not by the Guid id that FindAsync also accepts.
        /// </summary>
        Task<Timezone> DeleteAsync(string timezoneCode, Guid actorId);
    }
}
