/*
 * Inventoried item, clonable to its own type, with a settable last price and a read-only on-hand
 * quantity and value.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIInventoriedItem : IInventoriedItem, ICloneable<ISAPIInventoriedItem>
    {
        decimal LastPrice { get; set; }
        double QuantityOnHandForPurchasesAndAdjustments { get; }
        decimal CurrentValueOnHandForPurchasesAndAdjustments { get; }
    }
}
