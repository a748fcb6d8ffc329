/*
 * Likewise for FAQs, inheriting the same paging, search and sort fields.
 */
namespace GALREVAN.Dictionary.Models.FAQs
{
    public class FaqQueryModel : Framework.Common.PaginationRequest
    {
    }
}
