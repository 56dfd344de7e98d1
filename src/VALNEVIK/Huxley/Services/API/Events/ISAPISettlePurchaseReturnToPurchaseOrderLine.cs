/*
 * Settle-purchase-return line against a purchase order; it adds nothing to the line base.
 */
namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPISettlePurchaseReturnToPurchaseOrderLine : ISAPISettlePurchaseReturnEventLineBase
    {
    }
}
