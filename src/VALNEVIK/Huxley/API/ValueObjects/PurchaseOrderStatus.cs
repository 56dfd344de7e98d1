/*
 * Declares PurchaseOrderStatus as an enum with no named values.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum PurchaseOrderStatus
    {
    }
}
