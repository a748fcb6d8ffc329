/*
 * Async contract for languages keyed by a string language code: a paged query through
 * LanguageQueryModel, plus get, save and delete that each return one Language.
 */
using GALREVAN.Dictionary.Entities;
using GALREVAN.Dictionary.Models;
using GALREVAN.Framework.Common.Responses;
using System.Threading.Tasks;

namespace GALREVAN.Dictionary.Business
{
    public interface ILanguageRepository
    {
        Task<Pagination<Language>> GetAllAsync(LanguageQueryModel queryModel);

        Task<Language> GetAsync(string languageCode);

        Task<Language> SaveAsync(Language language);

        Task<Language> DeleteAsync(string languageCode);
    }
}
