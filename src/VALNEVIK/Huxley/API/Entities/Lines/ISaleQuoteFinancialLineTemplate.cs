/*
 * Financial template for sale quotes, built on ISaleQuoteLineTemplateBase, with a mutable amount
 * and with a foreign amount and tax code id that may be null.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleQuoteFinancialLineTemplate : ISaleQuoteLineTemplateBase
    {
        IMutableAmount Amount { get; }
        decimal? AmountForeign { get; set; }
        int? TaxCodeId { get; set; }
    }
}
