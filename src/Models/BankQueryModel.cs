/*
 * Paging request that adds a country code to its inherited base.
 */
using System.Collections.Generic;

namespace GALREVAN.Dictionary.Models
{
    public class BankQueryModel : Framework.Common.PaginationRequest
    {
        public string CountryCode { get; set; }
    }
}
