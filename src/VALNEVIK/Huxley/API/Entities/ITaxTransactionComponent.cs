/*
 * One tax transaction component: a mutable amount, threshold and tax basis amount, plus a settable
 * foreign amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxTransactionComponent : IBusinessObject
    {
        IMutableAmount Amount { get; }
        decimal AmountForeign { get; set; }
        IMutableAmount Threshold { get; }
        IMutableAmount TaxBasisAmount { get; }
    }
}
