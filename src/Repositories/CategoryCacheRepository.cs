/*
 * Supplies the key-specific parts that PeriodicValueRepository needs for category cache rows,
 * keyed by category id alone. New items come from the base's factory, GetItemsByKey builds a
 * criterion query, and GetByKeyQuery filters the table directly. HasAnyItems runs a caller-built
 * query only as an existence test.
 */
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.CategoryCache;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class CategoryCacheRepository : PeriodicValueRepository<ISAPICategoryCache, CategoryCache, CategoryCacheKey>, ICategoryCacheRepository
	{
		internal CategoryCacheRepository(IProductProfile productProfile) : base(productProfile) { ;}

		public override ISAPICategoryCache GetNewItem (CategoryCacheKey key)
		{
			// The base factory is cast to ICategoryCacheFactory; the explicit cast throws if the
			// factory is of another type.
			return ((ICategoryCacheFactory)GetFactory()).GetNewItem (key.CategoryId);
		}

		protected override IEnumerable<ISAPICategoryCache> GetItemsByKey (IUnitOfWork ds, CategoryCacheKey key)
		{
		    var qry = new CategoryCacheQuery ();
			// The key holds only a category id, so this criterion and GetByKeyQuery select the
			// same rows.
			qry.Add (new CategoryCacheCategoryIdCriterion (key.CategoryId));
			return GetItems (ds, qry);
		}

		protected override IQueryable<CategoryCache> GetByKeyQuery (IUnitOfWork uow, CategoryCacheKey key)
		{
			return uow.GetTable<CategoryCache>(false).Where (item => item.CategoryId == key.CategoryId);
		}

		public bool HasAnyItems (IUnitOfWork uow, IExecutableQuery<ISAPICategoryCache> query)
		{
			IEFCoreDataSource<CategoryCache> table = uow.GetTable<CategoryCache>(false);
			// The query is run against the table only to test whether any row matches.
			return query.DoQueryAny (table);
		}
	}
}
