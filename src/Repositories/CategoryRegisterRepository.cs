/*
 * Supplies the key-specific parts that PeriodicValueRepository needs for category register rows,
 * keyed by category, account, year and month. New items come from the base's factory,
 * GetItemsByKey builds a criterion query, and GetByKeyQuery filters the table directly.
 * HasAnyItems runs a caller-built query only as an existence test.
 */
using System.Linq;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.CategoryRegister;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	internal class CategoryRegisterRepository : PeriodicValueRepository<ISAPICategoryRegister, CategoryRegister, CategoryRegisterKey>, ICategoryRegisterRepository
	{
		internal CategoryRegisterRepository(IProductProfile productProfile) : base(productProfile) { ;}

		public override ISAPICategoryRegister GetNewItem (CategoryRegisterKey key)
		{
			// All four key parts go to the factory, so a new item carries its full period key.
			return ((ICategoryRegisterFactory)GetFactory()).GetNewItem (key.CategoryId, key.AccountId, key.Year, key.Month);
		}

		protected override IEnumerable<ISAPICategoryRegister> GetItemsByKey (IUnitOfWork ds, CategoryRegisterKey key)
		{
		    var qry = new CategoryRegisterQuery ();
			// Only the category id is used, so rows for every account, year and month in that
			// category are returned.
			qry.Add (new CategoryRegisterCategoryIdCriterion(key.CategoryId));
			return GetItems (ds, qry);
		}

		protected override IQueryable<CategoryRegister> GetByKeyQuery (IUnitOfWork uow, CategoryRegisterKey key)
		{
			return uow.GetTable<CategoryRegister>(false)
				.Where (item => (item.Year == key.Year && item.AccountId == key.AccountId && item.Month == key.Month && item.CategoryId == key.CategoryId));
		}

		public bool HasAnyItems (IUnitOfWork uow, IExecutableQuery<ISAPICategoryRegister> query)
		{
			IEFCoreDataSource<CategoryRegister> table = uow.GetTable<CategoryRegister>(false);
			// The query is run against the table only to test whether any row matches.
			return query.DoQueryAny (table);
		}
	}
}
