/*
 * Builds account balance entities using only the inherited aggregate factory behaviour, plus a
 * type registration that happens once for this factory type.
 */
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class AccountBalanceFactory : AggregateFactory<ISAPIAccountBalance, AccountBalance>, IAccountBalanceFactory
	{
		/// <summary>
		/// Static constructors run once, before the first instance is made, so the public account
		/// balance interface is paired with AccountBalance before any factory call.
		/// </summary>
		static AccountBalanceFactory()
		{
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IAccountBalance), typeof(AccountBalance));
		}

		#region Constructor

		public AccountBalanceFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor
	}
}
