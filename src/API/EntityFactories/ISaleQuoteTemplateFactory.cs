/*
 * Declares creation of sale quote templates. GetNewItem derives a template from a sale quote,
 * parameterless methods create template lines of each kind, and Save2Template copies a quote into
 * a template the caller provides.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface ISaleQuoteTemplateFactory : IAggregateFactory<ISAPISaleQuoteTemplate>, IAggregateFactoryBase {
        ISAPISaleQuoteLineTemplate GetNewLine();
        ISAPISaleQuoteTimeBillingLineTemplate GetNewTimeBillingLine();
        ISAPISaleQuoteSubTotalLineTemplate GetNewSubTotalLine();
        ISAPISaleQuoteItemLineTemplate GetNewItemLine();
        ISAPISaleQuoteHeaderLineTemplate GetNewHeaderLine();
        /// <summary>
        /// There is no adjustment line template here, although the sale quote factory offers
        /// adjustment lines.
        /// </summary>
        ISAPISaleQuoteFinancialLineTemplate GetNewFinancialLine();
        ISAPISaleQuoteFreightLineTemplate GetNewFreightLine();
        ISAPISaleQuoteTemplate GetNewItem(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPISaleQuote actualEvent);
        ISAPISaleQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPISaleQuoteProfessionalLineTemplate GetNewProfessionalLine();
        void Save2Template(ISAPISaleQuote saleQuote, ISAPISaleQuoteTemplate template);
    }
}
