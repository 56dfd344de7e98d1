/*
 * Declares creation of transfer money templates. GetNewItem derives a new template from an event,
 * while CopyEventToTemplate writes an event into a template the caller already has.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    
    public interface ITransferMoneyTemplateFactory : IAggregateFactory<ISAPITransferMoneyEventTemplate>, IAggregateFactoryBase {
        
        void CopyEventToTemplate(ISAPITransferMoneyEvent transferMoneyEvent, ISAPITransferMoneyEventTemplate transferMoneyTemplate);
        
        VALNEVIK.Huxley.Services.API.Templates.ISAPITransferMoneyEventTemplate GetNewItem(VALNEVIK.Huxley.Services.API.Events.ISAPITransferMoneyEvent transferMoneyEvent);
    }
}
