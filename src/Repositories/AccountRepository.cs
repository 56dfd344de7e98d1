using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.DTOs;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Repository for chart-of-accounts records. Account lists returned through SetUpAccounts have
    /// their banking details copied onto a value object first. Raw table queries return entities
    /// without that step.
    /// </summary>
    public class AccountRepository : Repository<ISAPIAccount>, IAccountRepository, ICombineTaxCodes
    {
        public AccountRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// The factory comes from the base repository and is expected to implement IAccountFactory.
        /// The cast fails otherwise.
        /// </summary>
        public IAccountBankDetail GetNewAccountBankDetail()
        {
            var factory = (IAccountFactory)GetFactory();
            return (factory.GetNewAccountBankDetail());
        }

        /// <summary>
        /// The single-argument overload always runs banking-detail setup.
        /// </summary>
        public override ISAPIAccount GetItemById(IUnitOfWork ds, int id)
        {
            return GetItemById(ds, id, true);
        }

        /// <summary>
        /// Pass doSetup false to skip copying bank details when only the entity itself is needed.
        /// </summary>
        public ISAPIAccount GetItemById(IUnitOfWork ds, int id, bool doSetup)
        {
            var account = (Account)base.GetItemById(ds, id);
            if (doSetup)
            {
                SetUpAccount(ds, account);
            }

            return account;
        }

        /// <summary>
        /// Get a list of all accounts
        /// </summary>
        /// <param name="uow">The uow Datasource.</param>
        /// <returns>List of all Account</returns>
        public override IEnumerable<ISAPIAccount> GetAllItemsE(IUnitOfWork uow)
        {
            return GetAllItems(uow, true);
        }

        /// <summary>
        /// Get a list of all accounts
        /// </summary>
        /// <param name="uow">The uow Datasource.</param>
        /// <param name="attachToContext">Attach to Context</param>
        /// <returns>List of all Account</returns>
        public IEnumerable<ISAPIAccount> GetAllItems(IUnitOfWork uow, bool attachToContext)
        {
            // Whether the accounts are attached to the context is left to the manager. Setup is
            // applied either way.
            var accounts = GetAccountManager(uow).GetAllItems(attachToContext);
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        ///     The method GetAccountsByAccountType returns an enumerable of ISAPIAccount objects from the datasource
        ///     having the given accountType.
        /// </summary>
        /// <param name="uow">The datasource from which the Account object it to be retrieved.</param>
        /// <param name="accType">The type of account to be retrieved.</param>
        /// <returns>The enumerable of ISAPIAccount objects.</returns>
        public IEnumerable<ISAPIAccount> GetAccountsByAccountType(IUnitOfWork uow, AccountType accType)
        {
            var accounts = GetAccountManager(uow).GetAccountsByAccountType(accType);
            return SetUpAccounts(uow, accounts).ToList();
        }

        public IEnumerable<ISAPIAccount> GetAccountsByAccountTypes(IUnitOfWork uow,
            IEnumerable<AccountType> accTypes)
        {
            var accounts = GetAccountManager(uow).GetAccountsByAccountTypes(accTypes);
            return SetUpAccounts(uow, accounts).ToList();
        }

        public IEnumerable<ISAPIAccount> GetAccountsBySubAccountType(IUnitOfWork uow,
            SubAccountType subAcctType)
        {
            var accounts = GetAccountManager(uow).GetAccountsBySubAccountType(subAcctType);
            return SetUpAccounts(uow, accounts).ToList();
        }

        public IEnumerable<ISAPIAccount> GetAccountsBySubAccountTypes(IUnitOfWork uow, IEnumerable<SubAccountType> subAcctTypes)
        {
            var accounts = GetAccountManager(uow).GetAccountsBySubAccountTypes(subAcctTypes);
            return SetUpAccounts(uow, accounts).ToList();
        }

        public IEnumerable<ISAPIAccount> GetDetailAccounts(IUnitOfWork uow)
        {
            var accounts = GetAccountManager(uow).GetDetailAccounts();
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        ///     Get an Account with a given identifier from the datasource
        /// </summary>
        /// <param name="uow">The Datasource</param>
        /// <param name="identifier">The identifier</param>
        /// <returns>The Account with the given identifier</returns>
        public ISAPIAccount GetAccountByIdentifier(IUnitOfWork uow, string identifier)
        {
            // When the identifier is shared by several accounts, the first one the manager returns
            // is used. The result is null when nothing matches.
            var account = GetAccountsByIdentifier(uow, identifier).FirstOrDefault();
            SetUpAccount(uow, (Account)account);
            return account;
        }

        /// <summary>
        ///     Get an Enumerable of Accounts with a given identifier from the datasource (useful for finding duplicate identifiers)
        /// </summary>
        /// <param name="uow">The Datasource</param>
        /// <param name="identifier">The identifier</param>
        /// <returns>The Accounts with the given identifier</returns>
        public IEnumerable<ISAPIAccount> GetAccountsByIdentifier(IUnitOfWork uow, string identifier)
        {
            // These accounts are returned without banking-detail setup.
            return GetAccountManager(uow).GetAccountsByIdentifier(identifier).ToList();
        }

        /// <summary>
        /// Get all Foreign Currency accounts
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>Enumerable of all Foreign Currency accounts</returns>
        public IEnumerable<ISAPIAccount> GetForeignCurrencyAccounts(IUnitOfWork uow)
        {
            var accounts = GetAccountManager(uow).GetForeignCurrencyAccounts();
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        /// Get Profit and Loss Accounts
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>List of Profit and Loss accounts</returns>
        public IEnumerable<ISAPIAccount> GetProfitAndLossAccounts(IUnitOfWork uow)
        {
            var accounts = GetAccountManager(uow).GetProfitAndLossAccounts();
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        /// Returns ids only, with no entity loading or setup.
        /// </summary>
        public IEnumerable<int> GetProfitAndLossAccountIds(IUnitOfWork uow)
        {
            return GetAccountManager(uow).GetProfitAndLossAccountIds();
        }

        /// <summary>
        /// Get Balance Sheet Accounts
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>List of Balance Sheet accounts</returns>
        public IEnumerable<ISAPIAccount> GetBalanceSheetAccounts(IUnitOfWork uow)
        {
            var accounts = GetAccountManager(uow).GetBalanceSheetAccounts();
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        /// Returns ids only, with no entity loading or setup.
        /// </summary>
        public IEnumerable<int> GetBalanceSheetAccountIds(IUnitOfWork uow)
        {
            return GetAccountManager(uow).GetBalanceSheetAccountIds();
        }

        /// <summary>
        /// Gets a list of Children accounts
        /// </summary>
        /// <param name="uow">The Data Context.</param>
        /// <param name="accountId">The Account Id</param>
        /// <returns>List of accounts</returns>
        public IEnumerable<ISAPIAccount> GetChildren(IUnitOfWork uow, int accountId)
        {
            var accounts = GetAccountManager(uow).GetChildren(accountId);
            return SetUpAccounts(uow, accounts).ToList();
        }

        /// <summary>
        /// The manager comes from the base repository for this unit of work and must implement
        /// IAccountManager.
        /// </summary>
        private IAccountManager GetAccountManager(IUnitOfWork uow)
        {
            return (IAccountManager)GetManager(uow);
        }

        public IAccount GetPreviousHeaderAccount(IUnitOfWork uow, AccountType accountType, string identifier)
        {
            // The enum is converted to short before the query so that the comparison is made
            // against the short column value.
            var accountTypeShort = (short)accountType;

            // Returns the header account of the given type whose identifier sorts closest below
            // the given one; equal identifiers are excluded. Returns null when no identifier sorts
            // lower. For example, with headers "1-1000" and "1-2000", the identifier "1-1500"
            // yields "1-1000".
            return uow.GetTable<Account>(false)
                .Where(a => a.IsHeader
                            && a.AcctType == accountTypeShort
                            && identifier.CompareTo(a.Identifier) > 0)
                .OrderByDescending(a => a.Identifier).FirstOrDefault();
        }

        /// <summary>
        /// Same as GetPreviousHeaderAccount, but detail accounts are included as well.
        /// </summary>
        public IAccount GetPreviousAccount(IUnitOfWork uow, AccountType accountType, string identifier)
        {
            return uow.GetTable<Account>(false)
                .Where(a => a.AcctType == (short)accountType
                            && identifier.CompareTo(a.Identifier) > 0)
                .OrderByDescending(a => a.Identifier).FirstOrDefault();
        }

        public IEnumerable<IAccountTreeNodeSummary> GetAccountTreeSummary(IUnitOfWork uow)
        {
            var accountList = uow.GetTable<Account>(true);

            // ToList runs the projection in the database. The Cast then happens in memory, so the
            // provider never has to translate the cast.
            var summaries = accountList.Select(a => new AccountTreeNodeSummary()
                {
                    Id = a.RecordID,
                    ParentAccountId = a.ParentPtr,
                    AccountType = (AccountType)a.AcctType,
                    SubType = (SubAccountType)a.SubAcctType,
                    ChartLevel = a.ChartLevel,
                    IsHeader = a.IsHeader,
                    IsVisible = a.IsVisible,
                    ForeignCurrencyId = a.ForeignCurrencyId,
                }).OrderBy(i => i.Id).ToList().Cast<IAccountTreeNodeSummary>().ToList();

            // The default-account rows are loaded once and then matched in memory for each
            // summary, rather than queried once per account.
            var defaultAccountQuery = uow.GetTable<CompanyDefaultAccount>(false).Select(a => new
            {
                AccountId = a.AccountRecordId,
                SettingType = (DefaultAccountSettingType)a.AccountIndex
            }).ToList();

            // Every summary is given the same list instance as AllAccounts. Changing that list
            // through one node changes it for every node.
            summaries.ForEach(s =>
                {
                    // default account types
                    var accountId = s.Id;
                    // An account with no company default settings gets an empty list, not null.
                    // One account can hold several setting types.
                    s.DefaultAccountTypes = defaultAccountQuery.Where(i => i.AccountId == accountId).Select(i => i.SettingType).ToList();

                    // Get a hierarchical list of all levels down the tree, for calculating hierarchical balances in the Account Summary
                    s.AllAccounts = summaries;
                });

            return summaries;
        }

        public bool IsAccountType(IUnitOfWork uow, int id, IEnumerable<AccountType> types)
        {
            // Returns false when the id does not exist, as well as when its type is not in the
            // list.
            return uow.GetTable<Account>(true).Any(a => a.RecordID == id && types.Contains((AccountType)a.AcctType));
        }

        /// <summary>
        /// Gets list of all visible accounts that are non-header accounts of sub type 1, accounts of sub type 6,
        /// or accounts of account type 2, 3, 4 or 8
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>Returns the list of matching visible accounts.
        ///The list is ordered by sub type then by acccount identifier
        /// </returns>
        public IEnumerable<IAccount> GetAllVisibleItemsWithCreditOrPaymentAccount(IUnitOfWork uow)
        {
            // The sub type and account type numbers used here are the raw stored values. The
            // result is sorted by sub type first, then by identifier.
            return uow.GetTable<Account>(false)
                .Where(account =>
                    account.IsVisible &&
                    ((account.IsHeader == false && account.SubAcctType == 1) ||
                    account.SubAcctType == 6 ||
                    account.AcctType == 2 ||
                    account.AcctType == 3 ||
                    account.AcctType == 4 ||
                    account.AcctType == 8)).OrderBy(account => account.SubAcctType).ThenBy(account => account.Identifier).ToList();
        }


        /// <summary>
        /// Returns the accounts with the given ids
        /// </summary>
        /// <param name="uow">Datasource</param>
        /// <param name="reconcileAccountIds">List of account ids, each of which map to an Account record</param>
        public IEnumerable<ISAPIAccount> GetItemsById(IUnitOfWork uow, IEnumerable<int> reconcileAccountIds)
        {
            // Accounts are returned as plain entities, without banking-detail setup. Ids with no
            // matching record are simply left out.
            return uow.GetTable<Account>(false).Where(a => reconcileAccountIds.Contains(a.RecordID)).ToList();
        }

        /// <summary>
        /// Determines if an account is the targeted account by any BankFeedAccount objects' AccountId
        /// </summary>
        /// <param name="uow">The Data Source.</param>
        /// <param name="accountId">The account ID that an Account Id was targeted against.</param>
        /// <returns>True if the targeted account referenced by any BankFeedAccount entity, otherwise false.</returns>
        public bool IsAccountReferencedByBankFeedAccounts(IUnitOfWork uow, int accountId)
        {
            return uow.GetTable<BankFeedAccount>(false).Any(_ => _.AccountId == accountId);
        }

        /// <summary>
        /// Determines if an account is the targeted account by any BankFeedRuleAccount or BankFeedRuleAllocation objects' AccountId
        /// </summary>
        /// <param name="uow">The Data Source.</param>
        /// <param name="accountId">The account ID that an Account Id was targeted against.</param>
        /// <returns>True if the targeted account referenced by any BankFeedRuleAccount or BankFeedRuleAllocation entity, otherwise false.</returns>
        public bool IsAccountReferencedByBankFeedRules(IUnitOfWork uow, int accountId)
        {
            // The rule-account table is checked first. The allocation table is queried only when
            // no rule account matches.
            return
                uow.GetTable<BankFeedRuleAccount>(false).Any(_ => _.AccountId == accountId) ||
                uow.GetTable<BankFeedRuleAllocation>(false).Any(_ => _.AccountId == accountId);
        }

        /// <summary>
        /// Determines if an account is being used in any profit split presets (current earnings and retained earnings accounts).
        /// </summary>
        /// <param name="uow">The Data Source.</param>
        /// <param name="accountId">The account ID that an Account Id was targeted against.</param>
        /// <returns>True if the targeted account referenced by any ProfitSplitAllocation entity, otherwise false.</returns>
        public bool IsAccountReferencedByProfitSplit(IUnitOfWork uow, int accountId)
        {
            // An account counts as used when it is either the current earnings account or the
            // retained earnings account of any allocation.
            return uow.GetTable<ProfitSplitAllocation>(false).Any(_ => _.CurrentEarningsAccountRecordId == accountId || _.RetainedEarningsAccountRecordId == accountId);
        }

        /// <summary>
        /// Gets list first account WithBankOrCredit accounts in order of sub type then identifier
        /// </summary>
        /// <param name="uow">The unit of work</param>
        /// <returns>
        /// Returns the first visible account sorted by sub type and then by identifier that is either a non-header
        /// account of sub type 1 or an account of sub type 6.
        /// </returns>
        public IAccount GetVisibleItemWithBankOrCredit(IUnitOfWork uow)
        {
            // Same filter as the bank and credit part of
            // GetAllVisibleItemsWithCreditOrPaymentAccount, without the account type terms.
            // Returns null when nothing matches.
            return uow.GetTable<Account>(false)
                      .Where(account => account.IsVisible && ((account.IsHeader == false && account.SubAcctType == 1) ||
                                                              account.SubAcctType == 6))
                      .OrderBy(account => account.SubAcctType)
                      .ThenBy(account => account.Identifier)
                      .FirstOrDefault();
        }

        /// <summary>
        /// Adds delta to the opening balance of every account id in the hierarchy in one set-based
        /// update. The SQL filter and operation come from the embedded queries, and the ids are
        /// passed as an array parameter.
        /// </summary>
        public void UpdateOpeningBalances(IUnitOfWork uow, IAccountHierarchy accountHierarchy, decimal delta)
        {
            var filter = SqlEmbeddedQueries.Init(uow.Connection).Account_Update_Filter;
            var operation = new[] { SqlEmbeddedQueries.Init(uow.Connection).Account_Update_Operation };
            uow.ExecuteUpdate<Account>(operation, filter, new { Delta = delta, Ids = accountHierarchy.ToArray() });
        }

        /// <summary>
        /// This is a lazy iterator, so setup runs only as the sequence is enumerated, and runs
        /// again on each new enumeration. Every caller here calls ToList so that each account is
        /// set up exactly once, before the list is returned.
        /// </summary>
        private static IEnumerable<ISAPIAccount> SetUpAccounts(IUnitOfWork uow, IEnumerable<ISAPIAccount> accounts)
        {
            foreach (var account in accounts)
            {
                SetUpAccount(uow, (Account)account);
                yield return account;
            }
        }

        /// <summary>
        /// A null account is accepted and ignored. This lets GetAccountByIdentifier pass the result
        /// of FirstOrDefault straight through when no account matches.
        /// </summary>
        private static void SetUpAccount(IUnitOfWork uow, Account account)
        {
            if (account == null)
            {
                return;
            }

            // Only the first bank detail row is used, even if the account has several. If it has
            // none, BankingDetails keeps whatever value the entity already held.
            var accountBankDetail = account.AccountBankDetail.FirstOrDefault();
            if (accountBankDetail != null)
            {
                // A fresh value object is built with a non-null BankDetails, so the nested copy
                // below always has a target to write into.
                account.BankingDetails = new AccountBankDetailVO { BankDetails = new BankingDetailsVO() };
                SetUpAccountBankDetailVO(accountBankDetail, account.BankingDetails);
            }
        }

        private static void SetUpAccountBankDetailVO(AccountBankDetail accountBankDetail, IAccountBankDetail accountBankDetailVO)
        {
            accountBankDetailVO.BankCode = accountBankDetail.BankCode;
            accountBankDetailVO.CompanyTradingName = accountBankDetail.CompanyTradingName;
            accountBankDetailVO.CreateBankFile = accountBankDetail.CreateBankFile;
            accountBankDetailVO.DirectEntryUserId = accountBankDetail.DirectEntryUserId;
            accountBankDetailVO.IncludeSelfBalancingTransaction = accountBankDetail.IncludeSelfBalancingTransaction;
            accountBankDetailVO.BankAccountType = (BankAccountType)accountBankDetail.BankAccountType;
            // The nested banking details are optional. When they are absent, BankDetails stays as
            // an empty object rather than null.
            if (accountBankDetail.BankingDetails != null)
            {
                SetUpBankingDetailsVO(accountBankDetailVO.BankDetails, accountBankDetail.BankingDetails);
            }
        }

        private static void SetUpBankingDetailsVO(IBankingDetails bankingDetailsVO, BankingDetails bankingDetails)
        {
            bankingDetailsVO.AccountName = bankingDetails.AccountName;
            bankingDetailsVO.AccountNumber = bankingDetails.AccountNumber;
            bankingDetailsVO.ABAAccountNumber = bankingDetails.ABAAccountNumber;
            bankingDetailsVO.BankNumber = bankingDetails.BankNumber;
            bankingDetailsVO.Detail1 = bankingDetails.Detail1;
            bankingDetailsVO.Detail2 = bankingDetails.Detail2;
            bankingDetailsVO.Detail3 = bankingDetails.Detail3;
            bankingDetailsVO.FinancialInstitutionName = bankingDetails.FinancialInstitutionName;
        }

        /// <summary>
        /// Moves every reference from the secondary tax code to the primary one, in both accounts
        /// and bank feed rule allocations. Each update stands on its own, so their order does not
        /// matter. The caller's unit of work decides whether the two updates commit together.
        /// </summary>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            unitOfWork.UpdateSet((Account x) => x.TaxCodeRecordId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<Account, int?>(x => x.TaxCodeRecordId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
            unitOfWork.UpdateSet((BankFeedRuleAllocation x) => x.TaxCodeId == taxCodePair.SecondaryTaxCodeId, new ColumnAssignment<BankFeedRuleAllocation, int?>(x => x.TaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }

        /// <summary>
        /// Returns null when the account does not exist. Otherwise an account is postable only when
        /// it is neither a header nor posting-disabled.
        /// </summary>
        public bool? IsPostableAccount(IUnitOfWork uow, int accountId)
        {
            var accountDetails = uow.GetTable<Account>(true)
                          .Where(i => i.RecordID == accountId)
                          .Select(i => new { i.IsHeader, i.PostingDisabled })
                          .SingleOrDefault();

            return accountDetails == null ? null : !accountDetails.IsHeader && !accountDetails.PostingDisabled;
        }

        /// <summary>
        /// Returns null when the account does not exist, so a missing account can be told apart
        /// from a non-header account.
        /// </summary>
        public bool? IsHeaderAccount(IUnitOfWork uow, int accountId)
        {
            var isHeaderAccount = uow.GetTable<Account>(true)
                          .Where(i => i.RecordID == accountId)
                          .Select(i => new { i.IsHeader })
                          .SingleOrDefault();

            return isHeaderAccount == null ? null : isHeaderAccount.IsHeader;
        }

        /// <summary>
        /// For each item account role, the default is the account used by the most recently
        /// modified active item whose account is visible.
        /// </summary>
        public IInventoryItemDefaultAccountIds GetInventoryItemDefaultAccountIds(IUnitOfWork uow)
        {
            var assetAccountId = uow.GetTable<Item>(true)
                .Join(uow.GetTable<Account>(true), item => item.AssetAccountId, account => account.RecordID, (item, account) => new { item, account })
                .Where(h => h.item.IsInactive == false && h.account.IsVisible == true)
                .OrderByDescending(h => h.item.LastModified)
                .Select(h => h.item.AssetAccountId)
                .FirstOrDefault();

            var expenseAccountId = uow.GetTable<Item>(true)
              .Join(uow.GetTable<Account>(true), item => item.ExpenseAccountId, account => account.RecordID, (item, account) => new { item, account })
              .Where(h => h.item.IsInactive == false && h.account.IsVisible == true)
              .OrderByDescending(h => h.item.LastModified)
              .Select(h => h.item.ExpenseAccountId)
              .FirstOrDefault();

            var costOfSalesAccountId = uow.GetTable<Item>(true)
              .Join(uow.GetTable<Account>(true), item => item.CostOfSalesAccountId, account => account.RecordID, (item, account) => new { item, account })
              .Where(h => h.item.IsInactive == false && h.account.IsVisible == true)
              .OrderByDescending(h => h.item.LastModified)
              .Select(h => h.item.CostOfSalesAccountId)
              .FirstOrDefault();

            var incomeAccountId = uow.GetTable<Item>(true)
              .Join(uow.GetTable<Account>(true), item => item.IncomeAccountId, account => account.RecordID, (item, account) => new { item, account })
              .Where(h => h.item.IsInactive == false && h.account.IsVisible == true)
              .OrderByDescending(h => h.item.LastModified)
              .Select(h => h.item.IncomeAccountId)
              .FirstOrDefault();

            return new InventoryItemDefaultAccountsIds
            {
                AssetAccountId = assetAccountId ?? GetFallbackAccountId("Inventory",
                                                                         "1-1320",
                                                                         uow),

                ExpenseAccountId = expenseAccountId,

                IncomeAccountId = incomeAccountId ?? GetFallbackAccountId("Sales",
                                                                           "4-1400",
                                                                           uow),

                CostOfSalesAccountId = costOfSalesAccountId ?? GetFallbackAccountId("Cost of Sales",
                                                                                     "5-0600",
                                                                                     uow)
            };
        }

        /// <summary>
        /// Both the identifier and the name must match, so a renamed standard account does not
        /// count as a fallback.
        /// </summary>
        private static int? GetFallbackAccountId(string accountName, string identifier, IUnitOfWork uow)
        {
            var accountId = uow.GetTable<Account>(true).Where(account => account.Identifier == identifier && account.AccountName == accountName).Select(account => account.RecordID).FirstOrDefault();
            // FirstOrDefault on an int gives 0 when nothing matches. Any id of 0 or below is
            // reported as null.
            return accountId <= 0 ? null : accountId;
        }
    }
}
