/*
 * Answers account queries for the business layer: lookup by ID, filters by account type,
 * sub-account type, identifier or foreign currency, and the split of the chart into
 * profit-and-loss and balance-sheet accounts. Most methods return the base manager's Table with a
 * filter applied, so no query runs until the caller enumerates the result. Only the two Id methods
 * run their query at once with ToList. Enum arguments are cast to short before comparison because
 * the type fields are compared against short values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class AccountManager : BusinessObjectManager<ISAPIAccount, Account>, IAccountManager
    {
        public AccountManager(IUnitOfWork dc) : base(dc) { }

        public override ISAPIAccount GetItemById(int id)
        {
            // Reads through the unit of work cast to IDataContext instead of using Table, so the
            // cast throws if the unit of work is not a data context. FirstOrDefault returns null
            // when no account has the ID.
            return ((IDataContext)UnitOfWork).GetTable<Account>().FirstOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// The attachToContext flag is not used, so the result is the same as the parameterless
        /// GetAllItems.
        /// </summary>
        public IEnumerable<ISAPIAccount> GetAllItems(bool attachToContext)
        {
            return GetAllItems();
        }

        public IEnumerable<ISAPIAccount> GetAccountsBySubAccountType(SubAccountType subAcctType)
        {
            short subAccountTypeInShort = (short)subAcctType;
            return Table.Where(i => i.SubAcctType == subAccountTypeInShort);
        }

        public IEnumerable<ISAPIAccount> GetAccountsBySubAccountTypes(IEnumerable<SubAccountType> subAcctTypes)
        {
            // The caller's sequence is read once into a list, so the query filters against fixed
            // values. An empty input yields no accounts.
            var subAccountTypesInShort = subAcctTypes
                .Select(x => (short) x)
                .ToList();

            return Table.Where(i => subAccountTypesInShort.Contains(i.SubAcctType));
        }

        public IEnumerable<ISAPIAccount> GetDetailAccounts()
        {
            return Table.Where(i => !i.IsHeader);
        }

        public IEnumerable<ISAPIAccount> GetAccountsByIdentifier(string identifier)
        {
            return Table.Where(i => i.Identifier == identifier);
        }

        public IEnumerable<ISAPIAccount> GetForeignCurrencyAccounts()
        {
            // Treats a null ForeignCurrencyId and a zero ForeignCurrencyId alike, as having no
            // foreign currency.
            return Table.Where(i => i.ForeignCurrencyId != null && i.ForeignCurrencyId != 0);
        }

        public IEnumerable<ISAPIAccount> GetAccountsByAccountType(AccountType accType)
        {
            short accountTypeInShort = (short)accType;
            return Table.Where(i => i.AcctType == accountTypeInShort);
        }

        public IEnumerable<ISAPIAccount> GetAccountsByAccountTypes(IEnumerable<AccountType> accTypes)
        {
            var accountTypesInShort = accTypes
                .Select(x => (short)x)
                .ToList();

            return Table.Where(i => accountTypesInShort.Contains(i.AcctType));
        }

        /// <summary>
        /// Retrieving list of income, cost of sales and expense accounts
        /// </summary>
        public IEnumerable<ISAPIAccount> GetProfitAndLossAccounts()
        {
            return FilterForProfitAndLossAccounts();
        }

        /// <summary>
        /// Unlike GetProfitAndLossAccounts, this runs the query at once and returns a list of
        /// record IDs.
        /// </summary>
        public IEnumerable<int> GetProfitAndLossAccountIds()
        {
            return FilterForProfitAndLossAccounts()
                .Select(account => account.RecordID)
                .ToList();
        }

        internal IQueryable<Account> FilterForProfitAndLossAccounts()
        {
            // Profit and loss covers five account types: Income, CostOfSales, Expense, OtherIncome
            // and OtherExpense.
            return Table
                .Where(i => i.AcctType == (int)AccountType.Income || i.AcctType == (int)AccountType.CostOfSales || i.AcctType == (int)AccountType.Expense || i.AcctType == (int)AccountType.OtherIncome || i.AcctType == (int)AccountType.OtherExpense);
        }

        /// <summary>
        /// Retrieving  Assets (1) Liabilities(2)  & Equity(3) accounts
        /// </summary>
        public IEnumerable<ISAPIAccount> GetBalanceSheetAccounts()
        {
            return FilterForBalanceSheetAccounts();
        }

        public IEnumerable<int> GetBalanceSheetAccountIds()
        {
            return FilterForBalanceSheetAccounts()
                .Select(account => account.RecordID)
                .ToList();
        }

        internal IQueryable<Account> FilterForBalanceSheetAccounts()
        {
            // Balance sheet covers the Asset, Liability and Equity types. An account of any other
            // type matches neither this filter nor the profit-and-loss one.
            return Table
                .Where(i => i.AcctType == (int)AccountType.Asset || i.AcctType == (int)AccountType.Liability || i.AcctType == (int)AccountType.Equity);
        }

        /// <summary>
        /// Returns only direct children, the accounts whose ParentPtr equals the given ID. Deeper
        /// descendants need repeated calls.
        /// </summary>
        public IEnumerable<ISAPIAccount> GetChildren(int accountId)
        {
            // The 'OrderBy' is required in mssql because the lazy load is happening after the iteration of two foreach's had been completed
            // Without sorting by Identifier, a random set of sub-accounts was getting returned
            return Table.Where(i => i.ParentPtr == accountId).OrderBy(i => i.Identifier);
        }
    }
}
