/*
 * Purchase subtotal line that combines the voucher subtotal, general subtotal and purchase
 * subtotal contracts with the service line base and the business event line.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventSubTotalLine : ISAPIPurchaseEventLineBase, IBusinessEventLine, IVoucherSubTotalLine, ISubTotalLine, IPurchaseEventSubTotalLine
    {
    }
}
