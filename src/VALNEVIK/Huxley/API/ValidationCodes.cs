/*
 * Lists the codes that business rules attach to validation findings. None is zero, and the rest
 * count up from one in declaration order, because no other member sets a value.
 */
namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Codes of the findings that business rules report in a validation result.
    /// </summary>
    public enum ValidationCodes
    {
        /// <summary>No finding: results left with this code are discarded.</summary>
        None = 0,
        /// <summary>
        /// Value 1, as the first member after None; inserting or reordering members shifts every
        /// later number.
        /// </summary>
        AccountDoesNotExist,
        AccountIsNotMemoLink,
        CannotLinkToHeading,
        CardIsNotAccountType,
        /// <summary>
        /// Value 5; the default-account codes that follow keep counting up by position.
        /// </summary>
        DefaultAccountCustomerDepositsUsuallyLiabilityOSX,
        DefaultAccountElectronicPaymentChangedOSX,
        DefaultAccountFreightUsuallyExpenseOSX,
        DefaultAccountHistoricalNotEquityOSX,
        /// <summary>
        /// Value 9.
        /// </summary>
        DefaultAccountIdIsBlank,
        DefaultAccountIdNonEditableOSX,
        DefaultAccountItemReceiptsSameAsTrackingPayablesOSX,
        DefaultAccountItemReceiptsUsuallyLiabilityOSX,
        DefaultAccountLiabilityCustomerDepositsHasOrderPaymentsOSX,
        DefaultAccountMustBeBankOrCreditCardOSX,
        DefaultAccountPurchaseUsuallyExpenseOrCostOfSalesOSX,
        DefaultAccountShrinkageExpenseUsuallyExpenseOrCostOfSalesOSX,
        DefaultAccountStockAdjustmentUsuallyExpenseOrCostOfSalesOSX,
        DefaultAccountTaxRefundPendingUsuallyAssetOSX,
        DefaultAccountTrackingPayablesUsuallyLiabilityOSX,
        DefaultAccountTypeNonEditableOSX,
        DefaultAccountUndepositedFundsChangedOSX,
        DefaultAccountUndepositedFundsSameAsElectronicPaymentsOSX,
        DefaultAccountUsuallyAssetOSX,
        DefaultAccountUsuallyExpenseOSX,
        DefaultAccountUsuallyExpenseOrCostOfSalesOSX,
        DefaultAccountUsuallyIncomeOSX,
        DefaultAccountUsuallyLiabilityOSX,
        /// <summary>
        /// Last member, value 28; a code appended after it takes 29 without moving existing values.
        /// </summary>
        HistoricalAccountMustBeBalanceSheetOSX,
    }
}
