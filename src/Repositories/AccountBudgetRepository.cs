using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// This is a repository for AccountBudget.
    /// </summary>
    public class AccountBudgetRepository : PeriodicValueRepository<ISAPIAccountBudget, AccountBudget, AccountBudgetKey>, IAccountBudgetRepository
    {
        internal AccountBudgetRepository(IProductProfile productProfile)
            : base(productProfile)
        {
        }

        #region Repository Methods
        #region Public Methods
        public override ISAPIAccountBudget GetNewItem(AccountBudgetKey key)
        {
            return ((IAccountBudgetFactory)GetFactory()).GetNewItem(key.AccountId, key.Year, key.Month);
        }
        #endregion

        #endregion
        #region Protected Methods
        protected override IEnumerable<ISAPIAccountBudget> GetItemsByKey(IUnitOfWork ds, AccountBudgetKey key)
        {
            var queryBuilder = new AccountBudgetQuery();
            queryBuilder.Add(new AccountBudgetYearCriterion(key.Year));
            queryBuilder.Add(new AccountBudgetAccountIdCriterion(key.AccountId));
            queryBuilder.Add(new AccountBudgetMonthCriterion(key.Month));
            return GetItems(ds, queryBuilder);
        }

        protected override IQueryable<AccountBudget> GetByKeyQuery(IUnitOfWork uow, AccountBudgetKey key)
        {
            var entityQuery = uow.GetTable<AccountBudget>(/*require readonly*/false)
                .Where(item => item.AccountId == key.AccountId && item.Year == key.Year && item.Month == key.Month);
            return entityQuery;
        }
        #region Cache Management Methods

        #endregion Cache Management Methods
        #endregion

        public IEnumerable<ISAPIAccountBudget> GetBalanceSheetBudgets(IUnitOfWork uow, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // Header accounts are excluded, so they never receive budget rows, neither stored nor
            // blank.
            List<int> accounts = new AccountManager(uow).FilterForBalanceSheetAccounts().Where(x => !x.IsHeader).Select(x => x.RecordID).ToList();

            // The range test is inclusive on both ends, for example 2023/11 to 2024/2 returns 2023
            // months 11 and 12 plus 2024 months 1 and 2. Sorting by account, year and month is
            // required by the fill-in walk.
            List<AccountBudget> accountBudgets =
                (from item in uow.GetTable<AccountBudget>(/*require readonly*/false)
                        .Where(x => accounts.Contains(x.AccountId))
                        .Where(x =>  (x.Year == fromYear && x.Month >= fromMonth || x.Year > fromYear) 
                                    && ( x.Year == toYear && x.Month <= toMonth || x.Year < toYear))
                        .OrderBy(x => x.AccountId)
                        .ThenBy(x => x.Year)
                        .ThenBy(x => x.Month)
                select item).ToList();

            return StuffAccountBudgets(accounts, accountBudgets, fromYear, fromMonth, toYear, toMonth);
        }

        public IEnumerable<ISAPIAccountBudget> GetProfitAndLossBudgets(IUnitOfWork uow, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // These account ids are sorted because the fill-in walk visits accounts in this list's
            // order and the fetched budgets are sorted by account id; both sequences must advance
            // in the same order.
            List<int> accounts =
                new AccountManager(uow).FilterForProfitAndLossAccounts().Where(x => !x.IsHeader)
                                       .OrderBy(x => x.RecordID).Select(x => x.RecordID).ToList();

            List<AccountBudget> accountBudgets =
                (from item in uow.GetTable<AccountBudget>(/*require readonly*/false)
                        .Where(x => accounts.Contains(x.AccountId))
                        .Where(x =>  (x.Year == fromYear && x.Month >= fromMonth || x.Year > fromYear) 
                                    && ( x.Year == toYear && x.Month <= toMonth || x.Year < toYear))
                        .OrderBy(x => x.AccountId)
                        .ThenBy(x => x.Year)
                        .ThenBy(x => x.Month)
                 select item).ToList();

            return StuffAccountBudgets(accounts, accountBudgets, fromYear, fromMonth, toYear, toMonth);
        }

        /// <summary>
        /// Iterates over accounts and existing account budgets. For each account and for every
        /// avaliable year then month in the specificed date range; create budgets that are missing and
        /// ignore budgets in the query that don't relate to the account or period.
        /// </summary>
        /// <param name="accounts"> </param>
        /// <param name="accountBudgets"> </param>
        /// <param name="fromYear"> </param>
        /// <param name="fromMonth"> </param>
        /// <param name="toYear"> </param>
        /// <param name="toMonth"> </param>
        /// <returns></returns>
        private IEnumerable<ISAPIAccountBudget> StuffAccountBudgets(IEnumerable<int> accounts, IEnumerable<AccountBudget> accountBudgets, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // Walks one cursor over the sorted stored budgets alongside the generated account,
            // year and month sequence, emitting each stored row when it lines up and a new blank
            // item otherwise. Every account in the list yields one item per month in range.
            using (var iterator = accountBudgets.GetEnumerator())
            {
                // Primes the cursor; with no stored rows Current stays null and every period is
                // filled with a new item.
                iterator.MoveNext();

                foreach (int id in accounts)
                {
                    for (int year = fromYear; year <= toYear; year++)
                    {
                        // A single-year range uses fromMonth through toMonth; if fromYear exceeds
                        // toYear the year loop never runs and nothing is returned.
                        if (year == fromYear && fromYear == toYear)
                        {
                            for (int month = fromMonth; month <= toMonth; month++)
                            {
                                ISAPIAccountBudget item = GetAccountBudget(iterator.Current, id, year, month);

                                // The cursor moves only when the stored row was consumed, so a row
                                // that matches no generated period stays current and prevents any
                                // later stored row from being matched.
                                if (item == iterator.Current)
                                    iterator.MoveNext();

                                yield return item;
                            }
                        }
                        else if (year == fromYear)
                        {
                            // First year of a multi-year range runs from fromMonth to December;
                            // middle years cover all twelve months and the last year runs from
                            // January to toMonth.
                            for (int month = fromMonth; month <= 12; month++)
                            {
                                ISAPIAccountBudget item = GetAccountBudget(iterator.Current, id, year, month);

                                if (item == iterator.Current)
                                    iterator.MoveNext();

                                yield return item;
                            }
                        }
                        else if (year == toYear)
                        {
                            for (int month = 1; month <= toMonth; month++)
                            {
                                ISAPIAccountBudget item = GetAccountBudget(iterator.Current, id, year, month);

                                if (item == iterator.Current)
                                    iterator.MoveNext();

                                yield return item;
                            }
                        }
                        else
                        {
                            for (int month = 1; month <= 12; month++)
                            {
                                ISAPIAccountBudget item = GetAccountBudget(iterator.Current, id, year, month);

                                if (item == iterator.Current)
                                    iterator.MoveNext();

                                yield return item;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If there is no match is made (there is no corresponding account budget) create and return new account budget (with a value of zero).
        /// </summary>
        /// <param name="current"></param>
        /// <param name="accountId"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        private ISAPIAccountBudget GetAccountBudget(ISAPIAccountBudget current, int accountId, int year, int month)
        {
            // A null current means the stored rows are exhausted, so a blank item keyed to the
            // requested period is produced.
            if (current == null)
            {
                return GetNewItem(new AccountBudgetKey(accountId, year, month));
            }
            else if (current.AccountId == accountId && current.Year == year && current.Month == month)
            {
                // Returns the same instance, which lets the caller detect the match by reference
                // and advance the cursor.
                return current;
            }
            else
            {
                return GetNewItem(new AccountBudgetKey(accountId, year, month));
            }
        }

        /// <summary>
        /// For a given account that duplicates configurations from a reference account.
        /// </summary>
        /// <param name="uow">Required for executing queries against the database.</param>
        /// <param name="referenceAccountId">The account that was copied.</param>
        /// <param name="targetAccount">The account that was created.</param>
        public void InsertDefaultRecordsForMissingPeriods(IUnitOfWork uow, int referenceAccountId, int targetAccount)
        {
            // Copies the reference account's budget rows onto the target account in one embedded
            // SQL insert, bypassing the entity layer and any cache.
            SqlEmbeddedQueries sql = SqlEmbeddedQueries.Init(uow.Connection);

            string statement = sql.AccountBudget_Insert_Operation;
            string[] cols = new string[]
                            {
                                sql.AccountBudget_AccountId,
                                sql.AccountBudget_Year,
                                sql.AccountBudget_Month,
                                sql.AccountBudget_Amount
                            };
            // Property names here must match the parameter names used inside the embedded insert
            // statement.
            var parameter = new
            {
                AccountId = referenceAccountId,
                TargetAccountId = targetAccount
            };

            //As this data may not be cached or aware, we executed the native sql
            uow.ExecuteInsert<AccountBudget>(cols, statement, parameter);
        }

        /// <summary>
        /// For a given account that duplicates chanes across all months for a given period.
        /// </summary>
        /// <param name="uow">Required for executing queries against the database.</param>
        /// <param name="targetAccount">The account that was created.</param>
        /// <param name="budgetSummary">Stores the new values used to update the targetAccount budget records.</param>
        public void UpdateAccountBudgets(IUnitOfWork uow, int targetAccount, IBudgetSummary budgetSummary)
        {
            // The embedded update filter selects which target-account rows get the summary amount;
            // the Year, Month, Amount and TargetAccountId property names must match its
            // parameters.
            string filter = SqlEmbeddedQueries.Init(uow.Connection).AccountBudget_Update_Filter;
            var operators = new[] { SqlEmbeddedQueries.Init(uow.Connection).AccountBudget_Update_Operation };

            var values = new
            {
                Year = budgetSummary.Year,
                Month = budgetSummary.Month,
                Amount = budgetSummary.Amount,
                TargetAccountId = targetAccount
            };

            //As this data may not be cached or aware, we execute the native sql.
            uow.ExecuteUpdate<AccountBudget>(operators, filter, values);
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIAccountBudget> query)
        {
            var entityQuery = uow.GetTable<AccountBudget>(/*require readonly*/false);
            
            // Only checks existence, applying the query's criteria to the whole budget table
            // without loading rows.
            return query.DoQueryAny(entityQuery);
        }
    }
}
