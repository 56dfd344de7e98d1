/*
 * Declares creation of pay refund events through the inherited aggregate factory, plus a
 * parameterless method for a new refund-for-sale line.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    
    public interface IPayRefundEventFactory : IAggregateFactory<ISAPIPayRefundEvent>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.Services.API.Events.ISAPIPayRefundForSaleEventLine GetNewLine();
    }
}
