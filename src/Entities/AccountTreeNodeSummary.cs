using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
  /// <summary>
  /// Summary of a node in the account tree
  /// </summary>
  [Serializable]
  internal class AccountTreeNodeSummary : IAccountTreeNodeSummary
  {
    /// <summary>
    /// Id of the current account
    /// </summary>
    public int Id { get; set; }
    
    /// <summary>
    /// Id of the parent account
    /// </summary>
    public int? ParentAccountId { get; set; }
    
    /// <summary>
    /// Account type of the account
    /// </summary>
    public AccountType AccountType { get; set; }

    /// <summary>
    /// Subtype of the current Account
    /// </summary>
    public SubAccountType SubType { get; set; }

    /// <summary>
    /// Current depth level in the tree
    /// </summary>
    public int ChartLevel { get; set; }
    
    /// <summary>
    /// Is current account a header account
    /// </summary>
    public bool IsHeader { get; set; }

    /// <summary>
    /// Is the current account visible to the user
    /// </summary>
    public bool IsVisible { get; set; }

    /// <summary>
    /// Foreign currency account id, if null not a foreign currency account
    /// </summary>
    public int? ForeignCurrencyId { get; set; }

    /// <summary>
    /// Is the account in a foreign currency
    /// </summary>
    public bool IsForeignCurrency { get { return ForeignCurrencyId.HasValue; } }

    /// <summary>
    /// Is this accout actually a credit account
    /// </summary>
    public bool IsCredit
    {
      // Credit, profit-and-loss and balance-sheet flags all come from AccountType alone; SubType
      // plays no part in them.
      get { return Account.IsCreditAccountType(AccountType); }
    }

    /// <summary>
    /// is this account Profit and Loss account
    /// </summary>
    public bool IsProfitAndLossAccount
    {
      get { return Account.IsProfitAndLossAccountType(AccountType); }
    }
    /// <summary>
    /// is this account a balance sheet account
    /// </summary>
    public bool IsBalanceSheetAccount
    {
      get { return Account.IsBalanceSheetAccountType(AccountType); }
    }

    /// <summary>
    /// Collection of default account types this account represents
    /// </summary>
    public IEnumerable<DefaultAccountSettingType> DefaultAccountTypes { get; set; }

    /// <summary>
    /// Collection of all account nodes in the tree
    /// </summary>
    public IEnumerable<IAccountTreeNodeSummary> AllAccounts { get; set; }
    /// <summary>
    /// Parent node of this account
    /// </summary>
    public IAccountTreeNodeSummary ParentAccount { get { return AllAccounts.FirstOrDefault(a => a.Id == ParentAccountId); } }
    /// <summary>
    /// Collection of all nodes links that are pointing to this one
    /// </summary>
    public IEnumerable<IAccountTreeNodeSummary> ChildrenAccounts { get { return AllAccounts.Where(a => a.ParentAccountId == Id); } }
    /// <summary>
    /// Collection of account nodes that have at least one default account type
    /// </summary>
    public IEnumerable<IAccountTreeNodeSummary> DefaultAccounts
    {
      get
      {
        // Every node's DefaultAccountTypes must be non-null, or Any throws; AllAccounts must also
        // be set before any of these navigation members is read.
        return AllAccounts.Where(a => a.DefaultAccountTypes.Any());
      }
    }

    /// <summary>
    /// Returns first default account of the setting Type specified
    /// </summary>
    /// <param name="settingType"></param>
    /// <returns></returns>
    public IAccountTreeNodeSummary GetDefaultAccountBySettingType(DefaultAccountSettingType settingType)
    {
      // When several accounts carry the same setting type, the first one in AllAccounts order is
      // returned, or null when none has it.
      return DefaultAccounts.FirstOrDefault(a => a.DefaultAccountTypes.Contains(settingType));
    }
  }
}
