/*
 * Exposes Include and ThenInclude extension methods in the business layer namespace. Each overload
 * passes its arguments unchanged to the matching method in the data access layer's
 * EntityFrameworkQueryableExtensions and returns that result. Callers can therefore chain Include
 * and ThenInclude through these wrappers.
 */
namespace VALNEVIK.Huxley.BusinessLayer
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;

	using Microsoft.EntityFrameworkCore.Query;

	public static class EntityFrameworkQueryableExtensions
	{
		#region Public Methods

		/// <summary>
		/// String path form. EF Core's NotParameterized attribute keeps the path as a constant in
		/// the query rather than turning it into a parameter.
		/// </summary>
		public static IQueryable<TEntity> Include<TEntity>(this IQueryable<TEntity> source, [NotParameterized] string navigationPropertyPath) where TEntity : class
		{
			return global::VALNEVIK.Huxley.DataAccessLayer.EntityFrameworkQueryableExtensions.Include<TEntity>(source, navigationPropertyPath);
		}

		/// <summary>
		/// Returns IIncludableQueryable so a ThenInclude call can follow and reach properties of
		/// TProperty.
		/// </summary>
		public static IIncludableQueryable<TEntity, TProperty> Include<TEntity, TProperty>(this IQueryable<TEntity> source, Expression<Func<TEntity, TProperty>> navigationPropertyPath) where TEntity : class
		{
			return global::VALNEVIK.Huxley.DataAccessLayer.EntityFrameworkQueryableExtensions.Include<TEntity, TProperty>(source, navigationPropertyPath);
		}

		/// <summary>
		/// Chosen when the previous include was a collection
		/// (IEnumerable&lt;TPreviousProperty&gt;), so the lambda receives one element of that
		/// collection.
		/// </summary>
		public static IIncludableQueryable<TEntity, TProperty> ThenInclude<TEntity, TPreviousProperty, TProperty>(this IIncludableQueryable<TEntity, IEnumerable<TPreviousProperty>> source, Expression<Func<TPreviousProperty, TProperty>> navigationPropertyPath) where TEntity : class
		{
			return global::VALNEVIK.Huxley.DataAccessLayer.EntityFrameworkQueryableExtensions.ThenInclude<TEntity, TPreviousProperty, TProperty>(source, navigationPropertyPath);
		}

		/// <summary>
		/// Chosen when the previous include was a single reference, so the lambda receives that
		/// object itself.
		/// </summary>
		public static IIncludableQueryable<TEntity, TProperty> ThenInclude<TEntity, TPreviousProperty, TProperty>(this IIncludableQueryable<TEntity, TPreviousProperty> source, Expression<Func<TPreviousProperty, TProperty>> navigationPropertyPath) where TEntity : class
		{
			return global::VALNEVIK.Huxley.DataAccessLayer.EntityFrameworkQueryableExtensions.ThenInclude<TEntity, TPreviousProperty, TProperty>(source, navigationPropertyPath);
		}

		#endregion
	}
}
