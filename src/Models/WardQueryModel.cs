/*
 * Paging request that adds a country code, a name, and province and district ids that are both
 * zero when unset.
 */
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class WardQueryModel : Framework.Common.PaginationRequest
    {
        public int ProvinceId { get; set; }

        public int DistrictId { get; set; }

        public string CountryCode { get; set; }

        public string Name { get; set; }
    }
}
