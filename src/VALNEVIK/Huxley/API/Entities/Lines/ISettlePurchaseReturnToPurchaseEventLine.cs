/*
 * Settlement line for a purchase return, tied to a purchase event through a non-nullable id.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISettlePurchaseReturnToPurchaseEventLine
    {
        int PurchaseEventId { get; set; }
    }
}
