/*
 * Re-exposes EF Core's Include and ThenInclude as extension methods in this namespace. Each one
 * passes its arguments unchanged to the EF Core method of the same name, reached through the EF
 * alias, so code that imports only this namespace can still chain eager loads. Include starts a
 * chain and ThenInclude continues from the navigation before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Query;
using EF = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions;

namespace VALNEVIK.Huxley.DataAccessLayer
{
    /// <summary>
    /// Eager loading on the queries of the data layer, including its table queries
    /// (IEFCoreDataSource), which run on the EF Core query provider.
    /// </summary>
    public static class EntityFrameworkQueryableExtensions
    {
        public static IQueryable<TEntity> Include<TEntity>(this IQueryable<TEntity> source, [NotParameterized] string navigationPropertyPath) where TEntity : class
        {
            return EF.Include(source, navigationPropertyPath);
        }

        public static IIncludableQueryable<TEntity, TProperty> Include<TEntity, TProperty>(this IQueryable<TEntity> source, Expression<Func<TEntity, TProperty>> navigationPropertyPath) where TEntity : class
        {
            return EF.Include(source, navigationPropertyPath);
        }

        /// <summary>
        /// Chosen when the previous navigation is a collection: the lambda then takes one element
        /// of that collection, not the whole collection.
        /// </summary>
        public static IIncludableQueryable<TEntity, TProperty> ThenInclude<TEntity, TPreviousProperty, TProperty>(this IIncludableQueryable<TEntity, IEnumerable<TPreviousProperty>> source, Expression<Func<TPreviousProperty, TProperty>> navigationPropertyPath) where TEntity : class
        {
            return EF.ThenInclude(source, navigationPropertyPath);
        }

        /// <summary>
        /// Chosen when the previous navigation is a single reference.
        /// </summary>
        public static IIncludableQueryable<TEntity, TProperty> ThenInclude<TEntity, TPreviousProperty, TProperty>(this IIncludableQueryable<TEntity, TPreviousProperty> source, Expression<Func<TPreviousProperty, TProperty>> navigationPropertyPath) where TEntity : class
        {
            return EF.ThenInclude(source, navigationPropertyPath);
        }
    }
}
