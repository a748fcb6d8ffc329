/*
 * Car brand query fields: paging, text search and sort, all inherited.
 */
namespace GALREVAN.Dictionary.Models
{
    public class CarBrandQueryModel : Framework.Common.PaginationRequest
    {
    }
}
