/*
 * Declares storage for languages keyed by language code: a paged listing from a query model, a
 * lookup that may return null, a save, and a delete by code.
 */
using GALREVAN.Framework.Common.Responses;
using GALREVAN.Dictionary.Models;

namespace GALREVAN.Dictionary.Business.Languages;

public interface ILanguageRepository
{
    Task<Pagination<Entities.Language>> GetAllAsync(LanguageQueryModel queryModel);
    Task<Entities.Language?> GetAsync(string languageCode);
    Task<Entities.Language> SaveAsync(Entities.Language language);
    Task<Entities.Language> DeleteAsync(string languageCode);
}
