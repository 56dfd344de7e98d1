/*
 * Reads and updates per-account balance rows through a unit of work. The lookups and the zero
 * check query the unit of work's AccountBalance table, while the bulk update runs embedded SQL
 * fragments bound to the unit of work's connection. The same delta is applied to every account in
 * a hierarchy in one statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class AccountBalanceRepository : Repository<ISAPIAccountBalance>, IAccountBalanceRepository
	{
		internal AccountBalanceRepository (IProductProfile productProfile) : base (productProfile)
		{ }

		public ISAPIAccountBalance GetItemByAccountId (IUnitOfWork uow, int accountId)
		{
			// SingleOrDefault returns null when no row has this account id and throws if more than
			// one does.
			return uow.GetTable<AccountBalance> (false).SingleOrDefault (item => item.AccountId == accountId);
		}

		public IEnumerable<ISAPIAccountBalance> GetItemsByAccountIds (IUnitOfWork uow, IEnumerable<int> accountIds)
		{
			// ToList runs the query now rather than on later enumeration; an empty accountIds
			// gives an empty list.
			return uow.GetTable<AccountBalance> (false).Where (item => accountIds.Contains (item.AccountId)).ToList ();
		}

		public void UpdateAccountCurrentBalances (IUnitOfWork uow, IAccountHierarchy accountHierarchy, decimal delta)
		{
			// The embedded filter and operation are initialized from the unit of work's
			// connection, so the update runs on that same connection.
			var embeddedQueries = SqlEmbeddedQueries.Init (uow.Connection);
			var filter = embeddedQueries.AccountBalance_Update_Filter;
			var operation = new[] { embeddedQueries.AccountBalance_Update_Operation };

			var parameters = new
			{
				Delta = delta,
				AccountIds = accountHierarchy.ToArray()
			};

			uow.ExecuteUpdate<AccountBalance> (operation, filter, parameters);
		}

		public bool IsAccountCurrentBalanceZero (IUnitOfWork uow, int accountId)
		{
            //Getting accounts balance that are same accountId
            var itemsEqualToAccountId = uow.GetTable<AccountBalance>(false).Where(item => item.AccountId == accountId);

            // Adds CurrentBalance and CurrentBalanceForeign over the account's rows; for example
            // 50 plus -50 gives zero and returns true.
            return itemsEqualToAccountId.Sum(_ => _.CurrentBalance + _.CurrentBalanceForeign) == decimal.Zero;
		}
	}
}
