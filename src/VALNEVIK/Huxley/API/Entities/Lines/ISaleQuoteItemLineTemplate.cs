/*
 * Item template for sale quotes that adds a get-only mutable unit amount to the financial
 * template.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleQuoteItemLineTemplate : ISaleQuoteFinancialLineTemplate
    {
        IMutableAmount UnitAmount { get; }
    }
}
