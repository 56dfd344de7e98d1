/*
 * Creates category register entities for a combination of category, account, year and month. It
 * registers the public register interface once, when the type is first used.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CategoryRegisterFactory : AggregateFactory<ISAPICategoryRegister, CategoryRegister>, ICategoryRegisterFactory
	{
		static CategoryRegisterFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICategoryRegister), typeof(CategoryRegister));
		}

		#region Constructor

		public CategoryRegisterFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

		public override ISAPICategoryRegister DuplicateItem(ISAPICategoryRegister original)
		{
		    throw new NotImplementedException("CategoryRegister.DuplicateItem not implemented");
		}

	    /// <summary>
	    /// The four keys go unchanged into the CategoryRegister constructor in the order category,
	    /// account, year, month. All four are int, so callers must keep that order; the compiler
	    /// cannot catch a swap.
	    /// </summary>
	    public ISAPICategoryRegister GetNewItem(int categoryId, int accountId, int year, int month)
	    {
	        return new CategoryRegister(categoryId, accountId, year, month);
	    }
	}
}
