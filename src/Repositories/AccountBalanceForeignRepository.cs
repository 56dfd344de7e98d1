/*
 * Returns the AccountBalanceForeign rows that belong to one account, read through the caller's
 * unit of work and exposed as ISAPIAccountBalanceForeign.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class AccountBalanceForeignRepository : Repository<ISAPIAccountBalanceForeign>, IAccountBalanceForeignRepository
	{
		internal AccountBalanceForeignRepository(IProductProfile productProfile)
			: base(productProfile)
		{
		}

		public IQueryable<ISAPIAccountBalanceForeign> GetItemByAccountId(IUnitOfWork uow, int accountId)
		{
			// The filter is added to the table query and only runs when the result is enumerated.
			// An account with no rows gives an empty sequence, not null.
			return uow.GetTable<AccountBalanceForeign>()
				.Where(item => item.AccountId == accountId);
		}
	}

}
