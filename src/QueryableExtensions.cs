/*
 * Adds a Cast extension limited to IBusinessEntity results. It is marked obsolete and points
 * callers to OfType for filtering by type.
 */
namespace VALNEVIK.Huxley.BusinessLayer
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.Utilities.Context;

	public static class QueryableExtensions
		{
			#region Public Methods

			[Obsolete("Use Queryable.OfType<T>(source) if the intent is to filter to a specific type; this will result in SQL that applies a WHERE on the discriminator column.")]
		    public static IEnumerable<TResult> Cast<TResult>(this IQueryable source) where TResult : IBusinessEntity
		    {
				// The result is typed as IEnumerable, so LINQ calls made on it afterwards bind to
				// Enumerable and run in memory.
				return Queryable.Cast<TResult>(source);
			}

			#endregion
		}
}
