/*
 * Account repository contract that covers lookups by type, subtype, identifier and id, and
 * navigation of the hierarchy through children, previous accounts and tree summaries. It also
 * covers splits into profit-and-loss and balance-sheet accounts, checks for references from bank
 * feeds and profit split, and updates to opening balances across a hierarchy. Every member except
 * GetNewAccountBankDetail runs inside a caller-supplied IUnitOfWork.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IAccountRepository : IRepository<ISAPIAccount>
    {
        IAccountBankDetail GetNewAccountBankDetail();

        IEnumerable<ISAPIAccount> GetAccountsByAccountType(IUnitOfWork uow, AccountType accType);

        IEnumerable<ISAPIAccount> GetAccountsByAccountTypes(IUnitOfWork uow, IEnumerable<AccountType> accTypes);

        IEnumerable<ISAPIAccount> GetAccountsBySubAccountType(IUnitOfWork uow, SubAccountType subAcctType);

        IEnumerable<ISAPIAccount> GetAccountsBySubAccountTypes(IUnitOfWork uow, IEnumerable<SubAccountType> subAcctTypes);

        IEnumerable<ISAPIAccount> GetDetailAccounts(IUnitOfWork uow);

        /// <summary>
        /// The header lookup and the plain lookup below both search within one AccountType,
        /// relative to a string identifier.
        /// </summary>
        IAccount GetPreviousHeaderAccount(IUnitOfWork uow, AccountType accountType, string identifier);

        IAccount GetPreviousAccount(IUnitOfWork uow, AccountType accountType, string identifier);

        IEnumerable<IAccountTreeNodeSummary> GetAccountTreeSummary(IUnitOfWork uow);

        ISAPIAccount GetAccountByIdentifier(IUnitOfWork uow, string identifier);

        IEnumerable<ISAPIAccount> GetAccountsByIdentifier(IUnitOfWork uow, string identifier);

        IEnumerable<ISAPIAccount> GetForeignCurrencyAccounts(IUnitOfWork uow);

        IEnumerable<ISAPIAccount> GetProfitAndLossAccounts(IUnitOfWork uow);

        /// <summary>
        /// Returns only the ids of the profit-and-loss accounts, as a counterpart to the list
        /// above.
        /// </summary>
        IEnumerable<int> GetProfitAndLossAccountIds(IUnitOfWork uow);

        IEnumerable<ISAPIAccount> GetBalanceSheetAccounts(IUnitOfWork uow);

        /// <summary>
        /// Returns only the ids of the balance-sheet accounts, as a counterpart to the list above.
        /// </summary>
        IEnumerable<int> GetBalanceSheetAccountIds(IUnitOfWork uow);

        IEnumerable<ISAPIAccount> GetChildren(IUnitOfWork uow, int accountId);

        ISAPIAccount GetItemById(IUnitOfWork ds, int id, bool doSetup);

        bool IsAccountType(IUnitOfWork uow, int id, IEnumerable<AccountType> types);

        IEnumerable<ISAPIAccount> GetAllItems(IUnitOfWork uow, bool attachToContext);

        IEnumerable<IAccount> GetAllVisibleItemsWithCreditOrPaymentAccount(IUnitOfWork uow);

        IAccount GetVisibleItemWithBankOrCredit(IUnitOfWork uow);

        /// <summary>
        /// Applies a decimal delta across an IAccountHierarchy, matching the shape of the balance
        /// repository's update to current balances.
        /// </summary>
        void UpdateOpeningBalances(IUnitOfWork uow, IAccountHierarchy accountHierarchy, decimal delta);

        IEnumerable<ISAPIAccount> GetItemsById(IUnitOfWork iUnitOfWork, IEnumerable<int> reconcileAccountIds);

        bool IsAccountReferencedByBankFeedAccounts(IUnitOfWork uow, int accountId);

        bool IsAccountReferencedByBankFeedRules(IUnitOfWork uow, int accountId);

        bool IsAccountReferencedByProfitSplit(IUnitOfWork uow, int accountId);

        /// <summary>
        /// This check and the header check return a nullable bool, so callers must handle a third
        /// outcome beside true and false.
        /// </summary>
        bool? IsPostableAccount(IUnitOfWork uow, int accountId);

        bool? IsHeaderAccount(IUnitOfWork uow, int accountId);

        /// <summary>
        /// Returns the default account ids for inventory items as one object.
        /// </summary>
        IInventoryItemDefaultAccountIds GetInventoryItemDefaultAccountIds(IUnitOfWork uow);
    }
}
