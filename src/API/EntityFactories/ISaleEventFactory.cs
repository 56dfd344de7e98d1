/*
 * Declares creation of sale events and their parts. A sale event can come from a template through
 * GetNewItem, or from a sale order or sale quote through GetSaleEvent. Parameterless methods give
 * new lines of each kind, and GetNewPaymentSchedule returns a new invoice payment schedule.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Events;
    
    public interface ISaleEventFactory : IAggregateFactory<ISAPISaleEvent>, IAggregateFactoryBase {
        ISAPISaleEvent GetNewItem(VALNEVIK.Huxley.Services.API.Events.ISAPISaleEventTemplate saleEvent);
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventLine GetNewLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventItemLine GetNewItemLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventFreightLine GetNewFreightLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventHeaderLine GetNewHeaderLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventSubTotalLine GetNewSubTotalLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventTimeBillingLine GetNewTimeBillingLine();
        /// <summary>
        /// Conversion from orders and quotes is named GetSaleEvent, not a GetNewItem overload as in
        /// the purchase event factory. The choice between its two overloads is made at compile time
        /// from the argument's static type.
        /// </summary>
        ISAPISaleEvent GetSaleEvent(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleOrder saleOrder);
        ISAPISaleEvent GetSaleEvent(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleQuote saleQuote);
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventMiscellaneousLine GetNewMiscellaneousLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventProfessionalLine GetNewProfessionalLine();
        VALNEVIK.Huxley.Services.API.Entities.ISAPISaleEventHistoricalLine GetNewHistoricalLine();
        VALNEVIK.Huxley.API.Entities.IInvoicePaymentSchedule GetNewPaymentSchedule();
    }
}
