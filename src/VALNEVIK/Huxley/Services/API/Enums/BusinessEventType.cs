namespace VALNEVIK.Huxley.Services.API.Enums
{
    /// <summary>
    /// Type codes of the transfer events, the cash payment templates and the cash payment lines
    /// (the Type column the classes set). A name with a business event of its own takes that
    /// event's code (see BusinessEventOfType); the names with no such event in this version
    /// (quotes, orders, point of sale, consumption, debit notes, report package payments) take
    /// codes above the stored range, so no row carries them.
    /// </summary>
    public enum BusinessEventType
    {
        /// <summary>The transfer event itself, before a derived event sets its own code.</summary>
        TransferJournal = 3,
        CashPaymentEvent = 4,
        SaleInvoice = 6,
        PurchaseInvoice = 7,
        PaymentReceived = 11,
        CustomerRefund = 12,
        PaymentMade = 14,
        SupplierRefund = 15,

        /// <summary>
        /// The cash payment line templates: the finance charge template (7) and the cheque line
        /// template (8) beside the base cash payment code.
        /// </summary>
        CreditCardPaymentEvent = 7,
        ChequePaymentEvent = 8,

        /// <summary>Follows the sale (29), purchase (31) and cash receipt (35) rounding lines.</summary>
        CashPaymentEventRoundingLine = 33,

        SaleQuote = 101,
        SaleOrder = 102,
        PurchaseOrder = 103,
        PointOfSale = 104,
        ConsumptionEntry = 105,
        PaymentReceivedDebitNote = 106,
        PaymentMadeDebitNote = 107,
        ReportPackagePayment = 108
    }
}
