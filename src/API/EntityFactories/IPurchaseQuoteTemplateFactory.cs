/*
 * Declares creation of purchase quote templates and their lines. GetNewItem derives a template
 * from a purchase quote, and Save2Template copies a quote into a template the caller supplies.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface IPurchaseQuoteTemplateFactory : IAggregateFactory<ISAPIPurchaseQuoteTemplate>, IAggregateFactoryBase {
        ISAPIPurchaseQuoteTemplate GetNewItem(VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseQuote purchaseQuote);
        /// <summary>
        /// These line kinds match the purchase quote factory's, except that there is no adjustment
        /// line.
        /// </summary>
        ISAPIPurchaseQuoteLineTemplate GetNewLine();
        ISAPIPurchaseQuoteFinancialLineTemplate GetNewFinancialLine();
        ISAPIPurchaseQuoteFreightLineTemplate GetNewFreightLine();
        ISAPIPurchaseQuoteHeaderLineTemplate GetNewHeaderLine();
        ISAPIPurchaseQuoteItemLineTemplate GetNewItemLine();
        ISAPIPurchaseQuoteSubTotalLineTemplate GetNewSubTotalLine();
        ISAPIPurchaseQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPIPurchaseQuoteProfessionalLineTemplate GetNewProfessionalLine();
        /// <summary>
        /// Takes the target template as a parameter and returns nothing, so the result is visible
        /// only through that template.
        /// </summary>
        void Save2Template(ISAPIPurchaseQuote purchaseQuote, ISAPIPurchaseQuoteTemplate template);
    }
}
