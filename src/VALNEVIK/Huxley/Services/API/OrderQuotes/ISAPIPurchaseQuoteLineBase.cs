/*
 * Root of the purchase quote line interfaces, with ICloneable typed to itself plus business object
 * and voucher line contracts; unlike the order line base it declares no Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseQuoteLineBase : ICloneable<ISAPIPurchaseQuoteLineBase>, IPurchaseQuoteLineBase, IBusinessObjectLine, IVoucherLineBase
    {
    }
}
