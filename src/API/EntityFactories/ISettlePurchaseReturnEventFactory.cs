/*
 * Declares creation of purchase return settlement events, with new lines that refer to either a
 * purchase event or a purchase order.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    
    public interface ISettlePurchaseReturnEventFactory : IAggregateFactory<ISAPISettlePurchaseReturnEvent>, IAggregateFactoryBase {
        
        ISAPISettlePurchaseReturnToPurchaseEventLine GetNewEventLine();
        
        ISAPISettlePurchaseReturnToPurchaseOrderLine GetNewOrderLine();
    }
}
