/*
 * Sale time billing line that joins the business event line, the service sale line base, the
 * voucher time billing line and the sale time billing line contracts.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleEventTimeBillingLine : IBusinessEventLine, ISAPISaleEventLineBase, IVoucherTimeBillingLine, ISaleEventTimeBillingLine
    {
    }
}
