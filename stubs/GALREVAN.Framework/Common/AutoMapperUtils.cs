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
            return MapperOf<TSource, TDestination>.Mapper.Map<TDestination>(source);
        }

        /// <summary>
        /// Maps every item of a page and keeps its figures.
        /// </summary>
        public static Pagination<TDestination> AutoMap<TSource, TDestination>(Pagination<TSource> source)
        {
            var mapper = MapperOf<TSource, TDestination>.Mapper;
            return new Pagination<TDestination>
            {
                Content = source.Content.Select(x => mapper.Map<TDestination>(x)).ToList(),
                CurrentPage = source.CurrentPage,
                PageSize = source.PageSize,
                TotalRecords = source.TotalRecords,
                TotalPages = source.TotalPages
            };
        }

        /// <summary>
        /// One mapper per type pair, configured on first use.
        /// </summary>
        private static class MapperOf<TSource, TDestination>
        {
            public static readonly IMapper Mapper = new MapperConfiguration(cfg => cfg.CreateMap<TSource, TDestination>()).CreateMapper();
        }
    }
}
