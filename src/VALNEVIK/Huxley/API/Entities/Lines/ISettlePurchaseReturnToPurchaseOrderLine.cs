/*
 * Settlement line for a purchase return, tied to a purchase order through a non-nullable id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISettlePurchaseReturnToPurchaseOrderLine
    {
        int PurchaseOrderId { get; set; }
    }
}
