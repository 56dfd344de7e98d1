/*
 * Declares how purchase events and their lines are created. Three GetNewItem overloads derive a
 * new event from a purchase event template, a purchase order or a purchase quote. Separate
 * parameterless methods return a new line of each supported kind.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    public interface IPurchaseEventFactory : IAggregateFactory<ISAPIPurchaseEvent>, IAggregateFactoryBase {
        /// <summary>
        /// C# picks among these overloads at compile time from the argument's static type. A caller
        /// holding the source as a broader interface must therefore cast it to reach the order or
        /// quote overload.
        /// </summary>
        ISAPIPurchaseEvent GetNewItem(VALNEVIK.Huxley.Services.API.Events.ISAPIPurchaseEventTemplate purchaseEvent);
        ISAPIPurchaseEvent GetNewItem(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseOrder purchaseOrder);
        ISAPIPurchaseEvent GetNewItem(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseQuote purchaseQuote);
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLine GetNewLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventItemLine GetNewItemLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventFreightLine GetNewFreightLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventHeaderLine GetNewHeaderLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventSubTotalLine GetNewSubTotalLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventMiscellaneousLine GetNewMiscellaneousLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventProfessionalLine GetNewProfessionalLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventHistoricalLine GetNewHistoricalLine();
    }
}
