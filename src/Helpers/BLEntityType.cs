namespace VALNEVIK.Huxley.BusinessLayer.Helpers
{
    /// <summary>
    /// Stored Type of business event lines that have no number of their own in their classes.
    /// The bank deposit lines of a cash receipt are 48 to 56, 65, 68 and 78.
    /// </summary>
    public enum BLEntityType
    {
        BusinessEventCashReceiptBankDepositFromPurchase = 51,
        BusinessEventCashReceiptBankDepositFromPayRefund = 56,
        BusinessEventCashReceiptBankDepositFromPayBill = 65
    }
}
