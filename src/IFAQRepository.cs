/*
 * Async contract for question-and-answer entries where every method takes an application Guid
 * first, alongside a paged FAQQueryModel query, lookup and delete by entry id, and a save that
 * also takes an actor id.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface IFAQRepository
    {
        /// <summary>
        /// An interface constant, readable as IFAQRepository.Message_QuestionAnswerNotFound without
        /// an implementation.
        /// </summary>
        public const string Message_QuestionAnswerNotFound = "QuestionAnswerNotFound";

        Task<Pagination<QuestionAnswer>> GetAllAsync(Guid applicationId, FAQQueryModel queryModel);

        Task<QuestionAnswer> FindAsync(Guid applicationId, Guid id);

        Task<QuestionAnswer> SaveAsync(Guid applicationId, QuestionAnswer questionAnswer, Guid actorId);

        Task<QuestionAnswer> DeleteAsync(Guid applicationId, Guid id);
    }
}
