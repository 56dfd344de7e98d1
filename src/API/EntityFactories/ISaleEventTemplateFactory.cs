/*
 * Declares creation of sale event templates. GetNewItem derives one from a sale event,
 * parameterless methods make template lines of each kind, including time billing lines, and
 * Save2Template writes a sale event into an existing template.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface ISaleEventTemplateFactory : IAggregateFactory<ISAPISaleEventTemplate>, IAggregateFactoryBase {
        ISAPISaleEventTemplate GetNewItem(VALNEVIK.Huxley.Services.API.Events.ISAPISaleEvent saleEvent);
        ISAPISaleEventLineTemplate GetNewLine();
        ISAPISaleEventTimeBillingLineTemplate GetNewTimeBillingLine();
        ISAPISaleEventSubTotalLineTemplate GetNewSubTotalLine();
        ISAPISaleEventItemLineTemplate GetNewItemLine();
        ISAPISaleEventHeaderLineTemplate GetNewHeaderLine();
        ISAPISaleEventFreightLineTemplate GetNewFreightLine();
        ISAPISaleEventMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPISaleEventProfessionalLineTemplate GetNewProfessionalLine();
        /// <summary>
        /// The target template is passed in rather than returned, so the caller decides whether to
        /// fill a fresh template or an existing one.
        /// </summary>
        void Save2Template(ISAPISaleEvent saleEvent, ISAPISaleEventTemplate template);
    }
}
