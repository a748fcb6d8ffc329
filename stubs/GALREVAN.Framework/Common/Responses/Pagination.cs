// Stand-in for the maker's GALREVAN.Framework (not served by any registry): one page of results
// with its figures.
using System.Collections.Generic;

namespace GALREVAN.Framework.Common.Responses
{
    public class Pagination<T>
    {
        public IList<T> Content { get; set; }

        public int CurrentPage { get; set; }

        public int PageSize { get; set; }

        public int TotalRecords { get; set; }

        public int TotalPages { get; set; }
    }
}
