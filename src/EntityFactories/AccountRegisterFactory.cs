/*
 * Supplies AccountRegister entities, keeping base creation and adding an overload keyed by
 * account, year and month. Its static constructor registers two pairings before any instance
 * exists: the register entity and the decimal register value object.
 */
using System;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using API = VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
	internal class AccountRegisterFactory : AggregateFactory<ISAPIAccountRegister, AccountRegister>, IAccountRegisterFactory
	{
		static AccountRegisterFactory()
		{
			// Both pairs are registered here because the static constructor runs only once per
			// type, before the first instance is made or a static member is used.
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.Entities.IAccountRegister), typeof(AccountRegister));
			AggregateFactoryBase.RegisterType(typeof(Huxley.API.ValueObjects.IDecimalRegister), typeof(DecimalRegisterVO));
		}

		#region Constructor

		public AccountRegisterFactory(Huxley.API.Configuration.IProductProfile profile) : base(profile) { }

		#endregion // Constructor

        public override ISAPIAccountRegister DuplicateItem(ISAPIAccountRegister original)
        {
            throw new NotImplementedException("AccountRegister.DuplicateItem not implemented");
        }

        /// <summary>
        /// Passes the key values straight to the AccountRegister constructor; this method does not
        /// check the range of the month.
        /// </summary>
        public ISAPIAccountRegister GetNewItem(int accountId, int year, int month)
        {
            return new AccountRegister(accountId, year, month);
        }

	}
}
