/*
 * Declares creation of sale return settlement events and of their lines, which refer to either a
 * sale event or a sale order.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    
    public interface ISettleSaleReturnEventFactory : IAggregateFactory<ISAPISettleSaleReturnEvent>, IAggregateFactoryBase {
        
        ISAPISettleSaleReturnToSaleEventLine GetNewSaleEventLine();
        
        ISAPISettleSaleReturnToSaleOrderLine GetNewSaleOrderLine();
    }
}
