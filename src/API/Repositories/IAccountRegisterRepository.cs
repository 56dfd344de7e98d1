/*
 * Declares the shape of one period of account register detail and the repository that stores
 * registers by AccountRegisterKey. Totals are queried per account between year and month bounds
 * and come back keyed by account id. Missing periods are filled from a reference account,
 * registers are updated from an activity summary across a hierarchy, and headers are recalculated
 * as of a date.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Register figures for one year and month, where Activity and Adjustment are each paired with
    /// a 13Period counterpart.
    /// </summary>
    public interface IAccountRegisterDetail
    {
        int Year { get; set; }

        int Month { get; set; }

        decimal Activity { get; set; }

        decimal Activity13Period { get; set; }

        decimal Adjustment { get; set; }

        decimal Adjustment13Period { get; set; }
    }

    public interface IAccountRegisterRepository : IPeriodicValueRepository<ISAPIAccountRegister, AccountRegisterKey> 
    {
        void InsertDefaultRecordsForMissingPeriods(IUnitOfWork uow, int referenceAccountId, IEnumerable<int> targetAccounts);
        void UpdateAccountRegisters(IUnitOfWork uow, IAccountHierarchy accountHierarchy, IActivitySummary activitySummary);
        bool IsAccountRegisterTotalZero(IUnitOfWork uow, int accountId);

        /// <summary>
        /// Both total queries take the same id list and year and month bounds, and return a decimal
        /// per account id.
        /// </summary>
        IDictionary<int, decimal> GetActivityAdjustmentTotal(IUnitOfWork uow, IEnumerable<int> accountIds, int yearFrom, int monthFrom, int yearTo, int monthTo);
        IDictionary<int, decimal> GetAdjustmentTotal(IUnitOfWork uow, IEnumerable<int> accountIds, int yearFrom, int monthFrom, int yearTo, int monthTo);

        IEnumerable<IAccountRegisterDetail> CalculateCurrentEarningsForAccountRegisters(IUnitOfWork ds, int yearFrom,
            int monthFrom, int yearTo, int monthTo);
        void RecalculateAccountRegisterHeader(IUnitOfWork ds, System.DateTime asOfDate);
    }
}
