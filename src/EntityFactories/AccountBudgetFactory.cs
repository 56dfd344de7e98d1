/*
 * Creates AccountBudget entities through the aggregate factory. It registers the budget interface
 * pairing once and adds an overload that builds a budget from its account and period.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class AccountBudgetFactory : AggregateFactory<ISAPIAccountBudget, AccountBudget>, IAccountBudgetFactory
	{
		static AccountBudgetFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(ISAPIAccountBudget), typeof(AccountBudget));
		}

		#region Constructor

		public AccountBudgetFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

		/// <summary>
		/// Builds the budget from its key values through the constructor, instead of the
		/// parameterless inherited path, so account, year and month are set from the start.
		/// </summary>
		public ISAPIAccountBudget GetNewItem(int accountId, int year, int month)
		{
			return new AccountBudget(accountId, year, month);
		}
	}
}
