/*
 * Supplies the key-specific parts that PeriodicValueRepository needs for category balances, keyed
 * by category and account. New items come from the base's factory, GetItemsByKey builds a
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
using VALNEVIK.Huxley.BusinessLayer.Queries.CategoryBalance;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class CategoryBalanceRepository : PeriodicValueRepository<ISAPICategoryBalance, CategoryBalance, CategoryBalanceKey>, ICategoryBalanceRepository
	{
		internal CategoryBalanceRepository(IProductProfile productProfile) : base(productProfile) { ;}

		public override ISAPICategoryBalance GetNewItem (CategoryBalanceKey key)
		{
			// The base factory is cast to ICategoryBalanceFactory; the explicit cast throws if the
			// factory is of another type.
			return ((ICategoryBalanceFactory)GetFactory()).GetNewItem (key.CategoryId, key.AccountId);
		}

		protected override IEnumerable<ISAPICategoryBalance> GetItemsByKey (IUnitOfWork ds, CategoryBalanceKey key)
		{
		    var qry = new CategoryBalanceQuery ();
			// Only the category id is used, so rows for every account in the category are
			// returned, unlike GetByKeyQuery, which also matches AccountId.
			qry.Add (new CategoryBalanceCategoryIdCriterion (key.CategoryId));
			return GetItems (ds, qry);
		}

		protected override IQueryable<CategoryBalance> GetByKeyQuery (IUnitOfWork uow, CategoryBalanceKey key)
		{
			// Both AccountId and CategoryId must match, narrowing to the single key pair.
			return uow.GetTable<CategoryBalance>(false).Where (item => (item.AccountId == key.AccountId && item.CategoryId == key.CategoryId));
		}

		public bool HasAnyItems (IUnitOfWork uow, IExecutableQuery<ISAPICategoryBalance> query)
		{
			IEFCoreDataSource<CategoryBalance> table = uow.GetTable<CategoryBalance>(false);
			// The query is run against the table only to test whether any row matches.
			return query.DoQueryAny (table);
		}
	}
}
