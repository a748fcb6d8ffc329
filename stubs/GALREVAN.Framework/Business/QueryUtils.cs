// Stand-in for the maker's GALREVAN.Framework (not served by any registry): turns the request's
// sort text into a dynamic LINQ ordering.
using System;
using System.Linq;

namespace GALREVAN.Framework.Business
{
    public static class QueryUtils
    {
        /// <summary>
        /// "-Name,Code" becomes "Name desc, Code asc".
        /// </summary>
        public static string FormatSortInput(string sort)
        {
            var parts = sort.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(x => x.StartsWith("-") ? x.Substring(1) + " desc" : x + " asc");
            return string.Join(", ", parts);
        }
    }
}
