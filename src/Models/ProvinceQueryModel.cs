/*
 * Paging request that adds a country code and a name to the inherited base.
 */
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class ProvinceQueryModel : Framework.Common.PaginationRequest
    {
        public string CountryCode { get; set; }

        public string Name { get; set; }
    }
}
