/*
 * Pay-bill line contract that points at a purchase order through a non-nullable id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPayBillToPurchaseOrderLine
    {
        int PurchaseOrderId { get; set; }
    }
}
