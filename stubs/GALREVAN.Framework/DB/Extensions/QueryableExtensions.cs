// Stand-in for the maker's GALREVAN.Framework (not served by any registry): reads one page of a
// query, sorting through System.Linq.Dynamic.Core when a sort is given.
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using GALREVAN.Framework.Common.Responses;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.Framework.DB.Extensions
{
    public static class QueryableExtensions
    {
        public static async Task<Pagination<T>> GetPagedAsync<T>(this IQueryable<T> query, int currentPage, int pageSize, string sort)
        {
            var totalRecords = await query.CountAsync();
            if (!string.IsNullOrWhiteSpace(sort))
            {
                query = query.OrderBy(sort);
            }
            var content = await query.Skip((currentPage - 1) * pageSize).Take(pageSize).ToListAsync();
            return new Pagination<T>
            {
                Content = content,
                CurrentPage = currentPage,
                PageSize = pageSize,
                TotalRecords = totalRecords,
                TotalPages = (int)Math.Ceiling(totalRecords / (double)pageSize)
            };
        }
    }
}
