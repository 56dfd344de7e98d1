namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The kind of a business event, by the type code stored in its row (the _Type each event
    /// class sets). A code with no member here reads as Unknown.
    /// </summary>
    public enum BusinessEventOfType
    {
        Unknown = 0,
        GeneralAccountingEvent = 2,
        CashPaymentEvent = 4,
        CashReceiptEvent = 5,
        SaleEvent = 6,
        PurchaseEvent = 7,
        ReceiveItemEvent = 8,
        BuildItemEvent = 9,
        InventoryAdjustmentEvent = 10,
        ReceivePaymentEvent = 11,
        PayRefundEvent = 12,
        SettleSaleReturnEvent = 13,
        PayBillEvent = 14,
        ReceiveRefundEvent = 15,
        SettlePurchaseReturnEvent = 16,
        PaySuperannuationEvent = 18,
        PayLiabilityEvent = 19,
        TransferMoneyEvent = 20
    }
}
