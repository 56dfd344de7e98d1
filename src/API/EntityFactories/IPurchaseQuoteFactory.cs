/*
 * Declares creation of purchase quotes. A quote can be derived from a purchase quote template, and
 * parameterless methods provide new quote lines of each kind, including financial and adjustment
 * lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface IPurchaseQuoteFactory : IAggregateFactory<ISAPIPurchaseQuote>, IAggregateFactoryBase {
        ISAPIPurchaseQuote GetNewItem(ISAPIPurchaseQuoteTemplate purchaseQuote);
        ISAPIPurchaseQuoteLine GetNewLine();
        ISAPIPurchaseQuoteFinancialLine GetNewFinancialLine();
        ISAPIPurchaseQuoteFreightLine GetNewFreightLine();
        ISAPIPurchaseQuoteHeaderLine GetNewHeaderLine();
        ISAPIPurchaseQuoteItemLine GetNewItemLine();
        ISAPIPurchaseQuoteSubTotalLine GetNewSubTotalLine();
        /// <summary>
        /// Quotes have adjustment lines, but the purchase quote template factory has no matching
        /// template line.
        /// </summary>
        ISAPIPurchaseQuoteAdjustmentLine GetNewAdjustmentLine();
        ISAPIPurchaseQuoteMiscellaneousLine GetNewMiscellaneousLine();
        ISAPIPurchaseQuoteProfessionalLine GetNewProfessionalLine();
    }
}
