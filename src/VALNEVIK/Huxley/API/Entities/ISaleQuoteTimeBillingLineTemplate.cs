/*
 * A sale quote time billing line template: a financial line template plus a mutable unit amount.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteTimeBillingLineTemplate : ISaleQuoteFinancialLineTemplate
    {
        IMutableAmount UnitAmount { get; }
    }
}
