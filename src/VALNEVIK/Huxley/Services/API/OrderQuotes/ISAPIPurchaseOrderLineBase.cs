/*
 * Root of the purchase order line interfaces here, with ICloneable typed to itself, business
 * object and voucher line contracts, and a parameterless Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrderLineBase : ICloneable<ISAPIPurchaseOrderLineBase>, IPurchaseOrderLineBase, IBusinessObjectLine, IVoucherLineBase
    {
        void Reverse();
    }
}
