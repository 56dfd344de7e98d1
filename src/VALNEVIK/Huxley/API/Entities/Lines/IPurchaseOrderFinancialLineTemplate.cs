/*
 * Purchase order template line with a get-only mutable amount that callers change in place, plus a
 * foreign amount and a tax code id, both of which may be null.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderFinancialLineTemplate : IPurchaseOrderLineTemplateBase
    {
        IMutableAmount Amount { get; }
        decimal? AmountForeign { get; set; }
        int? TaxCodeId { get; set; }
    }
}
