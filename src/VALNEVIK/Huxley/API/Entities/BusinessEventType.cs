using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Stored Type of a business event row, in the codes of BusinessEventOfType.
    /// </summary>
    public enum BusinessEventType
    {
        CashPayment = BusinessEventOfType.CashPaymentEvent,
        SaleEvent = BusinessEventOfType.SaleEvent,
        Purchase = BusinessEventOfType.PurchaseEvent
    }
}
