/*
 * Time billing sale line that joins the financial and time billing contracts and adds an optional
 * Inclusive unit amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleEventTimeBillingLine : ISaleEventFinancialLine, IVoucherFinancialLine, IVoucherTimeBillingLine
    {
        decimal? UnitAmountInclusive { get; set; }
    }
}
