/*
 * Account contract in which the name, number, identifier, cash-flow class, parent, sub type and
 * display currency can be set, while the account type, last reconcile date and profit-and-loss
 * flag are read-only.
 */
using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IAccount : IBusinessObject
    {
        string AccountName { get; set; }
        int AccountNumber { get; set; }
        string Identifier { get; set; }
        AccountType AccountType { get; }
        CashFlowClassification ClassificationForStatementOfCashFlow { get; set; }
        DateTime? LastReconcileDate { get; }
        /// <summary>
        /// The local opening balance is a mutable amount object; its foreign counterpart is a
        /// separate settable decimal.
        /// </summary>
        IMutableAmount OpeningBalance { get; }
        bool DisplayInLocalCurrency { get; set; }
        decimal OpeningBalanceForeign { get; set; }
        int? ParentAccountId { get; set; }
        SubAccountType SubType { get; set; }
        bool IsProfitAndLossAccount { get; }
    }
}
