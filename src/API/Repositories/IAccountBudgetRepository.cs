/*
 * Account budget repository keyed by AccountBudgetKey on the periodic value base. It reads
 * balance-sheet or profit-and-loss budgets over a range bounded by year and month. It also fills
 * missing periods for a target account from a reference account, applies a budget summary to a
 * target account, and reports whether an executable query matches anything.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IAccountBudgetRepository: IPeriodicValueRepository<ISAPIAccountBudget,AccountBudgetKey>
    {
        IEnumerable<ISAPIAccountBudget> GetBalanceSheetBudgets(IUnitOfWork uow, int fromYear, int fromMonth, int toYear, int toMonth);
        IEnumerable<ISAPIAccountBudget> GetProfitAndLossBudgets(IUnitOfWork uow, int fromYear, int fromMonth, int toYear, int toMonth);
        void InsertDefaultRecordsForMissingPeriods(IUnitOfWork uow,int referenceAccountId, int targetAccount);
        void UpdateAccountBudgets(IUnitOfWork uow, int targetAccount, IBudgetSummary budgetSummary);
        bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPIAccountBudget>  query);
    }
}
