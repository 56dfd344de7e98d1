/*
 * Financial template for sale orders, built on ISAPISaleOrderLineTemplateBase, with a mutable
 * amount and with a foreign amount and tax code id that may be null.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderFinancialLineTemplate : ISAPISaleOrderLineTemplateBase
    {
        IMutableAmount Amount { get; }

        decimal? AmountForeign { get; set; }

        int? TaxCodeId { get; set; }
    }
}
