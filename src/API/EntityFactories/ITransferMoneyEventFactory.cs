/*
 * Declares creation of transfer money events, including an overload that derives a new event from
 * a template typed by the core ITransferMoneyEventTemplate interface.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Events;
    
    
    public interface ITransferMoneyEventFactory : IAggregateFactory<ISAPITransferMoneyEvent>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.Services.API.Events.ISAPITransferMoneyEvent GetNewItem(VALNEVIK.Huxley.API.Entities.ITransferMoneyEventTemplate template);
    }
}
