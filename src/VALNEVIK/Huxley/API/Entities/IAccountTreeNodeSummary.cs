using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// One account of the chart in the account tree, with its place in the tree and its default account
    /// settings; every node shares the same AllAccounts list.
    /// </summary>
    public interface IAccountTreeNodeSummary
    {
        int Id { get; }
        int? ParentAccountId { get; }
        AccountType AccountType { get; }
        SubAccountType SubType { get; }
        int ChartLevel { get; }
        bool IsHeader { get; }
        bool IsVisible { get; }
        int? ForeignCurrencyId { get; }
        bool IsForeignCurrency { get; }
        bool IsCredit { get; }
        bool IsProfitAndLossAccount { get; }
        bool IsBalanceSheetAccount { get; }
        IEnumerable<DefaultAccountSettingType> DefaultAccountTypes { get; set; }
        IEnumerable<IAccountTreeNodeSummary> AllAccounts { get; set; }
        IAccountTreeNodeSummary ParentAccount { get; }
        IEnumerable<IAccountTreeNodeSummary> ChildrenAccounts { get; }
        IEnumerable<IAccountTreeNodeSummary> DefaultAccounts { get; }
        IAccountTreeNodeSummary GetDefaultAccountBySettingType(DefaultAccountSettingType settingType);
    }
}
