/*
 * Account balance repository that reads balances for one account id or for several within a unit
 * of work. It also applies a decimal delta to current balances across an account hierarchy and
 * checks whether an account's current balance is zero.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IAccountBalanceRepository : IRepository<ISAPIAccountBalance>
    {
        ISAPIAccountBalance GetItemByAccountId(IUnitOfWork uow, int accountId);
        IEnumerable<ISAPIAccountBalance> GetItemsByAccountIds(IUnitOfWork uow, IEnumerable<int> accountIds);
        void UpdateAccountCurrentBalances(IUnitOfWork ds, IAccountHierarchy accountHierarchy, decimal delta);
        bool IsAccountCurrentBalanceZero(IUnitOfWork ds, int accountId);
    }
}
