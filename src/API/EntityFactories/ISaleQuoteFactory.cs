/*
 * Declares creation of sale quotes and their lines. GetNewItem builds a quote from a sale quote
 * template, and parameterless methods supply lines of each kind, including time billing, financial
 * and adjustment lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Templates;
    
    public interface ISaleQuoteFactory : IAggregateFactory<ISAPISaleQuote>, IAggregateFactoryBase {
        ISAPISaleQuoteLine GetNewLine();
        ISAPISaleQuoteTimeBillingLine GetNewTimeBillingLine();
        ISAPISaleQuoteSubTotalLine GetNewSubTotalLine();
        ISAPISaleQuoteItemLine GetNewItemLine();
        ISAPISaleQuoteHeaderLine GetNewHeaderLine();
        ISAPISaleQuoteFinancialLine GetNewFinancialLine();
        ISAPISaleQuoteFreightLine GetNewFreightLine();
        /// <summary>
        /// Of the methods this interface declares itself, this is the only one that derives a quote
        /// from another object, and that object is a template.
        /// </summary>
        ISAPISaleQuote GetNewItem(ISAPISaleQuoteTemplate actualEvent);
        ISAPISaleQuoteAdjustmentLine GetNewAdjustmentLine();
        ISAPISaleQuoteMiscellaneousLine GetNewMiscellaneousLine();
        ISAPISaleQuoteProfessionalLine GetNewProfessionalLine();
    }
}
