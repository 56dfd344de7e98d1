/*
 * Purchase order template combining shipping and transfer event data with a read-only amount,
 * foreign amount and tax.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseOrderTemplate : IBusinessObject, IShipping, ITransferEvent
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
        IAmount EffectiveTaxAmount { get; }
    }
}
