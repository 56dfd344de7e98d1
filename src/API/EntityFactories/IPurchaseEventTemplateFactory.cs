/*
 * Declares the template side of purchase events. A template can be created from an existing
 * purchase event, and template lines of each kind have their own builders. Save2Template writes a
 * purchase event's content into a given template.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    
    public interface IPurchaseEventTemplateFactory : IAggregateFactory<ISAPIPurchaseEventTemplate>, IAggregateFactoryBase {
        
        ISAPIPurchaseEventTemplate GetNewItem(VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseEvent purchaseEvent);
        
        ISAPIPurchaseEventLineTemplate GetNewLine();
        
        ISAPIPurchaseEventItemLineTemplate GetNewItemLine();
        
        ISAPIPurchaseEventFreightLineTemplate GetNewFreightLine();
        
        ISAPIPurchaseEventHeaderLineTemplate GetNewHeaderLine();
        
        ISAPIPurchaseEventSubTotalLineTemplate GetNewSubTotalLine();
        
        ISAPIPurchaseEventMiscellaneousLineTemplate GetNewMiscellaneousLine();
        
        ISAPIPurchaseEventProfessionalLineTemplate GetNewProfessionalLine();
        
        /// <summary>
        /// Unlike GetNewItem, which returns a new template, this method fills a template the caller
        /// passes in and returns nothing.
        /// </summary>
        void Save2Template(ISAPIPurchaseEvent purchaseEvent, ISAPIPurchaseEventTemplate template);
    }
}
