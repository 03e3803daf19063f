// Stand-in for the maker's SST framework packages, which are not published.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using SST.ExtensionMethods;

namespace SST.ArchitectureBase.Uow
{
    public class UnitOfWork
    {
        private readonly DbContext context;

        public UnitOfWork(DbContext context)
        {
            this.context = context;
        }

        public DbSet<T> For<T>() where T : class
        {
            return context.Set<T>();
        }

        public async Task<T> ExecuteInTransactionAsync<T>(Func<Task<T>> action)
        {
            using (var transaction = await context.Database.BeginTransactionAsync())
            {
                var result = await action();
                await transaction.CommitAsync();
                return result;
            }
        }
    }
}

namespace SST.ArchitectureBase.Repositories
{
    public static class QueryExtensions
    {
        public static IQueryable<T> BuildQuery<T>(this DbSet<T> set) where T : class
        {
            return set.AsNoTracking();
        }

        public static IQueryable<T> ApplyFilter<T>(this IQueryable<T> query, object filter, Func<IQueryable<T>, IQueryable<T>> apply)
        {
            return filter == null ? query : apply(query);
        }

        public static IQueryable<TDto> SelectTo<TDto>(this IQueryable query)
        {
            return query.ProjectTo<TDto>(Mapping.Configuration);
        }

        public static Task<List<T>> ToListAsync<T>(this IQueryable<T> query)
        {
            return EntityFrameworkQueryableExtensions.ToListAsync(query);
        }
    }
}

namespace SST.ExtensionMethods
{
    public static class Mapping
    {
        public static readonly MapperConfiguration Configuration =
            new MapperConfiguration(c => c.AddMaps(AppDomain.CurrentDomain.GetAssemblies()));

        public static T MapTo<T>(this object source)
        {
            return Configuration.CreateMapper().Map<T>(source);
        }
    }
}

namespace SST.ExtensionMethods.Collections
{
    public static class CollectionExtensions
    {
        public static IQueryable<T> Where<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }
    }
}

namespace SST.ExtensionMethods.CommonConstants
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}

namespace SST.ExtensionMethods.Paging
{
    public class PageInfo
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
    }

    public class PagingResult<T>
    {
        public List<T> Items { get; set; }
        public int TotalCount { get; set; }
    }

    public class SearchResult<T>
    {
        public IQueryable<T> Query { get; set; }
        public PageInfo PageInfo { get; set; }

        public Task<PagingResult<T>> GetPagingAsync()
        {
            return Query.ToPageAsync(PageInfo);
        }
    }

    public static class PagingExtensions
    {
        public static async Task<PagingResult<T>> ToPageAsync<T>(this IQueryable<T> query, PageInfo pageInfo)
        {
            return new PagingResult<T>
            {
                TotalCount = await query.CountAsync(),
                Items = await query.Skip((pageInfo.PageNumber - 1) * pageInfo.PageSize).Take(pageInfo.PageSize).ToListAsync()
            };
        }
    }
}
