/*
 * Declares the repository for inventory transactions, with two lookups that return
 * IInventoryTransaction entries, by business event id or by reversed transaction id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface IInventoryTransactionRepository : IRepository<ISAPIInventoryTransaction>, IRepositoryBase
	{
		IEnumerable<IInventoryTransaction> GetTransactionsByEventId(IUnitOfWork uow, int businessEventId);

		IEnumerable<IInventoryTransaction> GetTransactionsByEventReversedTransactionId(IUnitOfWork uow, int reversedTransactionId);
	}
}
