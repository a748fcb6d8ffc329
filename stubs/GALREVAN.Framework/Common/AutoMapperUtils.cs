// Stand-in for the maker's GALREVAN.Framework (not served by any registry): maps by matching
// member names through AutoMapper.
using System.Linq;
using AutoMapper;
using GALREVAN.Framework.Common.Responses;

namespace GALREVAN.Framework.Common
{
    public static class AutoMapperUtils
    {
        public static TDestination AutoMap<TSource, TDestination>(TSource source)
        {
            return CreateMapper<TSource, TDestination>().Map<TDestination>(source);
        }

        /// <summary>
        /// Maps every item of a page and keeps its figures.
        /// </summary>
        public static Pagination<TDestination> AutoMap<TSource, TDestination>(Pagination<TSource> source)
        {
            var mapper = CreateMapper<TSource, TDestination>();
            return new Pagination<TDestination>
            {
                Content = source.Content.Select(x => mapper.Map<TDestination>(x)).ToList(),
                CurrentPage = source.CurrentPage,
                PageSize = source.PageSize,
                TotalRecords = source.TotalRecords,
                TotalPages = source.TotalPages
            };
        }

        private static IMapper CreateMapper<TSource, TDestination>()
        {
            return new MapperConfiguration(cfg => cfg.CreateMap<TSource, TDestination>()).CreateMapper();
        }
    }
}
