/*
 * A read-only view of tax for one tax code: its components, effective amount and foreign amount,
 * whether it is collected, and a Reverse operation.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxTransaction : IBusinessObject
    {
        int TaxCodeId { get; }
        IEnumerable<ITaxTransactionComponent> Component { get; }
        IAmount EffectiveTaxAmount { get; }
        decimal EffectiveTaxAmountForeign { get; }
        bool IsCollected { get; }
        void Reverse();
    }
}
