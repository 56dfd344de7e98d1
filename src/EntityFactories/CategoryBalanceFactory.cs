/*
 * Creates category balance entities through the aggregate factory. It registers the public
 * category balance interface once and adds an overload keyed by category and account.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class CategoryBalanceFactory : AggregateFactory<ISAPICategoryBalance, CategoryBalance>, ICategoryBalanceFactory
	{
		static CategoryBalanceFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.ICategoryBalance), typeof(CategoryBalance));
		}

		#region Constructor

		public CategoryBalanceFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

	    /// <summary>
	    /// Takes the category first and the account second, matching the constructor call; both are
	    /// int, so swapped arguments would still compile.
	    /// </summary>
	    public ISAPICategoryBalance GetNewItem(int categoryId, int accountId)
	    {
	        return new CategoryBalance(categoryId, accountId);
	    }
	}
}
