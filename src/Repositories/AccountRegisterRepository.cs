/*
 * Reads and writes monthly account register rows, each keyed by account id, year and month,
 * through a unit of work passed into every method. Single-period lookups come from the key
 * overrides of the periodic-value base. The public methods run embedded SQL inserts and updates,
 * sum amounts per account over a year-and-month range, and derive monthly earnings from top-level
 * income and expense accounts. They also roll child totals up into header accounts one chart level
 * at a time. Range filters compare the year first and then the month, so a range may cross a year
 * boundary. The header recalculation is the only method here that calls SubmitChanges, once for
 * each chart level that had changes.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using Huxley.BusinessLayer.Resources;

    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Services.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Queries.AccountRegister;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.Services.API.Entities;

    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;

    /// <summary>
    /// Overrides the key-based members of its periodic-value base, so one register row is
    /// identified by account id, year and month together.
    /// </summary>
    public class AccountRegisterRepository : PeriodicValueRepository<ISAPIAccountRegister, AccountRegister, AccountRegisterKey>, IAccountRegisterRepository
    {
        /// <summary>
        /// Internal, so instances are created only inside this assembly; the product profile is
        /// passed unchanged to the base.
        /// </summary>
        internal AccountRegisterRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        public override ISAPIAccountRegister GetNewItem(AccountRegisterKey key)
        {
            // The base factory is cast to IAccountRegisterFactory, so a factory of any other type
            // makes this throw InvalidCastException; the key is split into its account, year and
            // month parts for the factory.
            return ((IAccountRegisterFactory)this.GetFactory()).GetNewItem(key.AccountId, key.Year, key.Month);
        }

        public void InsertDefaultRecordsForMissingPeriods(IUnitOfWork uow, int referenceAccountId, IEnumerable<int> targetAccounts)
        {
            // Query texts are resolved for the connection of the given unit of work. The same
            // insert operation then runs once per target account, with the reference account and
            // that target as parameter values; an empty target list runs nothing.
            var queries = SqlEmbeddedQueries.Init(uow.Connection);
            var insert_operation = queries.AccountRegister_Insert_Operation;
            // The same three names are passed with every insert call in the loop below.
            var parameterNames = new[]{ queries.AccountRegister_AccountId, queries.AccountRegister_Year, queries.AccountRegister_Month };

            foreach (var targetAccount in targetAccounts)
            {
                var parameterValues = new { referenceAccountId = referenceAccountId, targetAccount = targetAccount };
                uow.ExecuteInsert<AccountRegister>(parameterNames, insert_operation, parameterValues);
            }
        }

        public void UpdateAccountRegisters(IUnitOfWork uow, IAccountHierarchy accountHierarchy, IActivitySummary activitySummary)
        {
            // All five operation fragments and the one filter go to the database in a single
            // update call, so every summary amount for the period is applied together rather than
            // column by column.
            var queries = SqlEmbeddedQueries.Init(uow.Connection);
            var filter = queries.AccountRegister_Update_Filter;
            var operation = new[]
                            {
                                queries.AccountRegister_Update_Operation_Activity,
                                queries.AccountRegister_Update_Operation_Adjustment,
                                queries.AccountRegister_Update_Operation_Activity13Period,
                                queries.AccountRegister_Update_Operation_Adjustment13Period,
                                queries.AccountRegister_Update_Operation_UnitCount,
                            };
            // The anonymous object carries the parameter values for the update; the hierarchy is
            // enumerated into an array once here.
            var value = new
                        {
                            year = activitySummary.Year,
                            month = activitySummary.Month,
                            activity = activitySummary.Activity,
                            adjustment = activitySummary.Adjustment,
                            activity13Period = activitySummary.Activity13Period,
                            adjustment13Period = activitySummary.Adjustment13Period,
                            unitCount = activitySummary.UnitCount,
                            accounts = accountHierarchy.ToArray()
                        };

            uow.ExecuteUpdate<AccountRegister>(operation, filter, value);
        }

        protected override IEnumerable<ISAPIAccountRegister> GetItemsByKey(IUnitOfWork ds, AccountRegisterKey key)
        {
            // Builds the lookup from criterion objects for year, account and month, which together
            // match the same single-period key as GetByKeyQuery.
            var query = new AccountRegisterQuery();
            query.Add(new AccountRegisterYearCriterion(key.Year));
            query.Add(new AccountIdCriterion(key.AccountId));
            query.Add(new AccountRegisterMonthCriterion(key.Month));

            return this.GetItems(ds, query);
        }

        protected override IQueryable<AccountRegister> GetByKeyQuery(IUnitOfWork uow, AccountRegisterKey key)
        {
            // Deferred query matching all three key parts; nothing runs until the caller
            // enumerates it.
            var linqQuery = uow.GetTable<AccountRegister>(false).Where(item => item.AccountId == key.AccountId
                                                                               && item.Year == key.Year
                                                                               && item.Month == key.Month);
            return linqQuery;
        }

        public bool IsAccountRegisterTotalZero(IUnitOfWork uow, int accountId)
        {
            // The cast to decimal? lets the sum of an empty set come back as null, which ?? turns
            // into 0, so an account with no register rows counts as zero. Only Activity and
            // Adjustment are added; the 13-period columns are ignored here. Rows that cancel out,
            // such as 150 and -150, also give true.
            var query = uow.GetTable<AccountRegister>(false)
                .Where(item => item.AccountId == accountId)
                .Sum(_ => (decimal?)(_.Activity
                          + _.Adjustment)) ?? 0;

            return query == 0;
        }

        public IDictionary<int, decimal> GetActivityAdjustmentTotal(IUnitOfWork uow, IEnumerable<int> accountIds, int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            // A row is kept when its year and month lie in the inclusive range. With yearFrom 1,
            // monthFrom 11, yearTo 2 and monthTo 2, months 11 and 12 of year 1 and months 1 and 2
            // of year 2 pass. The projected rows are loaded with ToList and grouped in memory.
            // Each account's total adds all four amounts, and accounts with no rows in the range
            // get no entry in the dictionary.
            var linqQuery = uow.GetTable<AccountRegister>(false)
                .Where(a => accountIds.Contains(a.AccountId) &&
                    (a.Year > yearFrom || (a.Year == yearFrom && a.Month >= monthFrom)) &&
                    (a.Year < yearTo || (a.Year == yearTo && a.Month <= monthTo)))
                .Select(a => new
                {
                    AccountId = a.AccountId,
                    Activity = a.Activity,
                    Adjustment = a.Adjustment,
                    Activity13Period = a.Activity13Period,
                    Adjustment13Period = a.Adjustment13Period
                })
                .ToList()
                .GroupBy(a => new { AccountId = a.AccountId })
                .Select(g => new { Key = g.Key, TotalActivity = g.Sum(a => (decimal?)(a.Activity + a.Adjustment + a.Activity13Period + a.Adjustment13Period)) ?? 0 })
                .ToDictionary(a => a.Key.AccountId, a => a.TotalActivity);
            
            return linqQuery;
        }

        public IDictionary<int, decimal> GetAdjustmentTotal(IUnitOfWork uow, IEnumerable<int> accountIds, int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            // Uses the same inclusive range filter as GetActivityAdjustmentTotal, but sums only
            // Adjustment and Adjustment13Period. The grouping stays in the query instead of
            // following a ToList. Accounts without rows in range are again missing from the
            // result.
            var linqQuery = uow.GetTable<AccountRegister>(false)
                .Where(a => accountIds.Contains(a.AccountId) &&
                    (a.Year > yearFrom || (a.Year == yearFrom && a.Month >= monthFrom)) &&
                    (a.Year < yearTo || (a.Year == yearTo && a.Month <= monthTo)))
                .Select(a => new
                {
                    AccountId = a.AccountId,
                    Adjustment = a.Adjustment,
                    Adjustment13Period = a.Adjustment13Period
                })
                .GroupBy(a => new { AccountId = a.AccountId })
                .Select(g => new { Key = g.Key, TotalActivity = g.Sum(_ => (decimal?)(_.Adjustment + _.Adjustment13Period)).GetValueOrDefault() })
                .ToDictionary(a => a.Key.AccountId, a => a.TotalActivity);

            return linqQuery;
        }

        /// <summary>
        /// C4L-2394. 
        /// Calculate current earnings for account registers, group by month.
        /// Current earnings = Income - Expense.
        /// </summary>
        public IEnumerable<IAccountRegisterDetail> CalculateCurrentEarningsForAccountRegisters(IUnitOfWork ds, int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            // Only registers of chart level 1 accounts within the inclusive range are read. They
            // are loaded into memory and then grouped by year and month, so a month with no such
            // rows produces no detail at all.
            var groups = (from ar in ds.GetTable<AccountRegister>(false)
                          join ac in ds.GetTable<Account>(false)
                              on ar.AccountId equals ac.RecordID
                          where ac.ChartLevel == 1
                                && (ar.Year > yearFrom || (ar.Year == yearFrom && ar.Month >= monthFrom))
                                && (ar.Year < yearTo || (ar.Year == yearTo && ar.Month <= monthTo))
                          select ar)
                .ToList<AccountRegister>()
                .GroupBy(g => new {Year = g.Year, Month = g.Month});

            // Income covers Income and Depreciation accounts, and expense covers Expense, COS and
            // OtherExpense; rows of any other type count in neither. Each of the four amounts is
            // summed separately, and an empty side becomes 0. A month with income activity 500 and
            // expense activity 300 therefore gives Activity 200.
            var linqQuery = (from g in groups
                             let income = g.Where(x => x.Account.AcctType == (int) AcctType.Income || x.Account.AcctType == (int) AcctType.Depreciation)
                             let expense = g.Where(x => x.Account.AcctType == (int) AcctType.Expense || x.Account.AcctType == (int) AcctType.COS || x.Account.AcctType == (int) AcctType.OtherExpense)
                             let incomeSum = new
                                             {
                                                 Activity = income.Sum(x => (decimal?) x.Activity) ?? 0,
                                                 Activity13Period = income.Sum(x => (decimal?) x.Activity13Period) ?? 0,
                                                 Adjustment = income.Sum(x => (decimal?) x.Adjustment) ?? 0,
                                                 Adjustment13Period = income.Sum(x => (decimal?) x.Adjustment13Period) ?? 0
                                             }
                             let expenseSum = new
                                              {
                                                  Activity = expense.Sum(x => (decimal?) x.Activity) ?? 0,
                                                  Activity13Period = expense.Sum(x => (decimal?) x.Activity13Period) ?? 0,
                                                  Adjustment = expense.Sum(x => (decimal?) x.Adjustment) ?? 0,
                                                  Adjustment13Period = expense.Sum(x => (decimal?) x.Adjustment13Period) ?? 0
                                              }
                             select new AccountRegisterDetail()
                                    {
                                        Year = g.Key.Year,
                                        Month = g.Key.Month,
                                        Activity = incomeSum.Activity - expenseSum.Activity,
                                        Activity13Period = incomeSum.Activity13Period - expenseSum.Activity13Period,
                                        Adjustment = incomeSum.Adjustment - expenseSum.Adjustment,
                                        Adjustment13Period = incomeSum.Adjustment13Period - expenseSum.Adjustment13Period
                                    })
                             .ToList();
                                                      
            // The result is already a list, so callers can enumerate it more than once without
            // running the query again.
            return linqQuery;
        }

        /// <summary>
        /// Recalculates the account registers of header accounts from the totals of their child accounts,
        /// from the month of asOfDate onwards, working up from the lowest chart level.
        /// </summary>
        public void RecalculateAccountRegisterHeader(IUnitOfWork ds, DateTime asOfDate)
        {
            // Levels run from 4 down to 1. Changes are submitted at the end of each pass before
            // the next level queries the table, so header totals written at one level are read as
            // child values by the level above. A level 1 header thus reflects the whole tree below
            // it.
            for (int chartLevelValue = 4; chartLevelValue > 0; chartLevelValue--)
            {
                DateTime dateFrom = asOfDate;

                // Child rows are those whose account sits one chart level deeper and has a parent.
                // They are loaded, then summed per parent account, year and month; at level 4, the
                // rows of level 5 accounts are added up under their level 4 parents. The date
                // filter keeps the month of asOfDate and every month after it.
                var _arCalculatedQuery = (from ar in ds.GetTable<AccountRegister>(false)
                                          join a in ds.GetTable<Account>(false)
                                              on ar.AccountId equals a.RecordID
                                          where
                                              (ar.Year == dateFrom.Year && ar.Month >= dateFrom.Month
                                               || ar.Year > dateFrom.Year)
                                              && (ar.Account.ChartLevel == (chartLevelValue + 1))
                                              && a.ParentPtr != null
                                          select new
                                          {
                                              ParentPtr = a.ParentPtr,
                                              Year = ar.Year,
                                              Month = ar.Month,
                                              Activity = ar.Activity,
                                              Adjustment = ar.Adjustment,
                                              Activity13Period = ar.Activity13Period,
                                              Adjustment13Period = ar.Adjustment13Period
                                          }).ToList()
                    .GroupBy(x => new
                                  {
                                      AccountId = x.ParentPtr.GetValueOrDefault(),
                                      x.Year,
                                      x.Month
                                  },
                    (key, g) => new
                                {
                                    key.AccountId,
                                    key.Year,
                                    key.Month,
                                    Activity = g.Sum(ar => (decimal?)ar.Activity),
                                    Adjustment = g.Sum(ar => (decimal?)ar.Adjustment),
                                    Activity13Period = g.Sum(ar => (decimal?)ar.Activity13Period),
                                    Adjustment13Period = g.Sum(ar => (decimal?)ar.Adjustment13Period)
                                }).ToList();

                // Loads the header registers of the current level for the same period. Their
                // properties are changed in place below and saved by SubmitChanges.
                var headerRegisters = (from ar in ds.GetTable<AccountRegister>(false)
                                       where
                                           (ar.Year == dateFrom.Year && ar.Month >= dateFrom.Month
                                            || ar.Year > dateFrom.Year)
                                       where ar.Account.IsHeader
                                       where ar.Account.ChartLevel == chartLevelValue
                                       select ar).ToList();

                // The null check narrows the group join with DefaultIfEmpty to headers that have
                // computed child totals and differ from them in at least one amount. Headers
                // without children in the period keep their stored values. Ordering by account,
                // year and month fixes the order in which updates are applied.
                var arJoinQuery = (from ar in headerRegisters
                                   join _arCalculated
                                       in _arCalculatedQuery
                                       on new { ar.AccountId, ar.Year, ar.Month }
                                       equals new { _arCalculated.AccountId, _arCalculated.Year, _arCalculated.Month }
                                       into arJoin
                                   select new
                                          {
                                              ar,
                                              arJoin
                                          }
                    into ar_g
                                   from arCalculated in ar_g.arJoin.DefaultIfEmpty()
                                   select new
                                          {
                                              ar_g,
                                              arCalculated
                                          })
                    .Where(_ => _.arCalculated != null &&
                                            (_.ar_g.ar.Activity != _.arCalculated.Activity ||
                                            _.ar_g.ar.Adjustment != _.arCalculated.Adjustment ||
                                            _.ar_g.ar.Activity13Period != _.arCalculated.Activity13Period ||
                                            _.ar_g.ar.Adjustment13Period != _.arCalculated.Adjustment13Period))
                                                    .OrderBy(_ => _.ar_g.ar.AccountId)
                                                    .ThenBy(_ => _.ar_g.ar.Year)
                                                    .ThenBy(_ => _.ar_g.ar.Month)
                                                    .Select(_ => _.ar_g.ar).ToList();

                // Records whether any header changed, so a level with nothing to update skips
                // SubmitChanges.
                bool isSubmitChangesRequired = false;

                foreach (var accountRegister in arJoinQuery)
                {
                    // Finds the matching total again for this header. The grouping made account,
                    // year and month unique, so SingleOrDefault finds at most one.
                    var _arCalculated = _arCalculatedQuery.SingleOrDefault(a =>
                                                    a.AccountId == accountRegister.AccountId &&
                                                    a.Year == accountRegister.Year &&
                                                    a.Month == accountRegister.Month);

                    if (_arCalculated != null)
                    {
                        isSubmitChangesRequired = true;
                        // A null child sum is stored as 0.
                        accountRegister.Activity = _arCalculated.Activity ?? 0;
                        accountRegister.Adjustment = _arCalculated.Adjustment ?? 0;
                        accountRegister.Activity13Period = _arCalculated.Activity13Period ?? 0;
                        accountRegister.Adjustment13Period = _arCalculated.Adjustment13Period ?? 0;
                    }
                }

                if (isSubmitChangesRequired)
                {
                    ds.SubmitChanges();
                }
            }

        }

        /// <summary>
        /// C4L-2394. 
        /// Class to collect Account register detail for current earnings calculation.
        /// </summary>
        public class AccountRegisterDetail : IAccountRegisterDetail
        {
            /// <summary>
            /// Year and Month come from the group key, and the amount properties hold income minus
            /// expense for that month.
            /// </summary>
            public int Year { get; set; }
            public int Month { get; set; }
            public decimal Activity { get; set; }
            public decimal Activity13Period { get; set; }
            public decimal Adjustment { get; set; }
            public decimal Adjustment13Period { get; set; }
        }
    }
}
