/*
 * Declares creation of receive payment events, with separate builders for lines that refer to a
 * sale event or to a sale order.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    public interface IReceivePaymentEventFactory : IAggregateFactory<ISAPIReceivePaymentEvent>, IAggregateFactoryBase {
        ISAPIReceivePaymentToSaleEventLine GetNewSaleEventLine();
        ISAPIReceivePaymentToSaleOrderLine GetNewSaleOrderLine();
    }
}
