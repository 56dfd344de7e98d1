/*
 * Declares account lookups on top of the generic business object manager. Accounts can be found by
 * one or several account or sub-account types, by identifier, and by parent. They can also be
 * fetched by group, such as detail, profit and loss, balance sheet or foreign currency accounts,
 * with some groups returning only ids. GetAllItems takes a flag for whether results are attached
 * to the context.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IAccountManager : IBusinessObjectManager<ISAPIAccount>
    {
        IEnumerable<ISAPIAccount> GetAccountsByAccountType(AccountType accType);
        IEnumerable<ISAPIAccount> GetAccountsByAccountTypes(IEnumerable<AccountType> accTypes);
        IEnumerable<ISAPIAccount> GetAccountsBySubAccountType(SubAccountType subAcctType);
        IEnumerable<ISAPIAccount> GetAccountsBySubAccountTypes(IEnumerable<SubAccountType> subAcctTypes);
        IEnumerable<ISAPIAccount> GetDetailAccounts();
        IEnumerable<ISAPIAccount> GetAccountsByIdentifier(string identifier);
        IEnumerable<ISAPIAccount> GetProfitAndLossAccounts();
        IEnumerable<int> GetProfitAndLossAccountIds();
        IEnumerable<ISAPIAccount> GetForeignCurrencyAccounts();
        IEnumerable<ISAPIAccount> GetBalanceSheetAccounts();
        IEnumerable<int> GetBalanceSheetAccountIds();
        IEnumerable<ISAPIAccount> GetChildren(int accountId);
        IEnumerable<ISAPIAccount> GetAllItems(bool attachToContext);
    }
}
