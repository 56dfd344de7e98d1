/*
 * Creates pay-bill events and their two line kinds: lines against purchase events and lines
 * against purchase orders.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Events;

    /// <summary>
    /// Entity Factory for IPayBillEvent
    /// </summary>
    public interface IPayBillEventFactory : IAggregateFactory<ISAPIPayBillEvent>
    {
        ISAPIPayBillToPurchaseEventLine GetNewEventLine();

        ISAPIPayBillToPurchaseOrderLine GetNewOrderLine();
    }
}
