/*
 * A voucher time billing line: a get-only mutable unit amount, a settable unit count and an
 * optional activity.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API
{
    public interface IVoucherTimeBillingLine
    {
        IMutableAmount UnitAmount { get; }
        decimal UnitCount { get; set; }
        int? ActivityId { get; set; }
    }
}
