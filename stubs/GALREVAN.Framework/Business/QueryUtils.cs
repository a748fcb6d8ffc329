// Stand-in for the maker's GALREVAN.Framework (not served by any registry): turns the request's
// sort text into a dynamic LINQ ordering.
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
            var parts = sort.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)
                .Select(x => x.StartsWith("-") ? x.Substring(1) + " desc" : x.TrimStart('+') + " asc");
            return string.Join(", ", parts);
        }
    }
}
