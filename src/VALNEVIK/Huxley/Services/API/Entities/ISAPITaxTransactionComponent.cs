/*
 * Service-layer tax transaction component. It holds a decimal foreign amount, exposes a calculated
 * tax amount as an IMutableAmount behind a getter, and offers Reverse and Duplicate operations.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPITaxTransactionComponent : ITaxTransactionComponent, ICloneable<ISAPITaxTransactionComponent>
    {
        decimal AmountForeign { get; set; }
        IMutableAmount CalculatedTaxAmount { get; }
        void Reverse();
        ISAPITaxTransactionComponent Duplicate();
    }
}
