// Stand-in for the maker's GALREVAN.Framework (not served by any registry): the paging and search
// fields that the dictionary query models inherit.
using System.Collections.Generic;

namespace GALREVAN.Framework.Common
{
    public class PaginationRequest
    {
        public int? CurrentPage { get; set; }

        public int? PageSize { get; set; }

        public string FullTextSearch { get; set; }

        public List<string> ListTextSearch { get; set; }

        /// <summary>
        /// Comma-separated property names, each descending when prefixed with "-".
        /// </summary>
        public string Sort { get; set; }
    }
}
