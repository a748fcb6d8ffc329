/*
 * Paging request that adds a country code, a name, and a province id that stays zero when unset.
 */
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class DistrictQueryModel : Framework.Common.PaginationRequest
    {
        public string CountryCode { get; set; }

        public int ProvinceId { get; set; }

        public string Name { get; set; }
    }
}
