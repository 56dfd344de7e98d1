/*
 * Declares creation of receive refund events, plus a parameterless builder for a
 * refund-for-purchase line.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    public interface IReceiveRefundEventFactory : IAggregateFactory<ISAPIReceiveRefundEvent>, IAggregateFactoryBase {
        VALNEVIK.Huxley.Services.API.Events.ISAPIReceiveRefundForPurchaseEventLine GetNewLine();
    }
}
