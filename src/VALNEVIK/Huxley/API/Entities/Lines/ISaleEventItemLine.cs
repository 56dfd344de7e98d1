/*
 * Sale event item line that adds a back-ordered unit count and an optional Inclusive unit amount
 * to the voucher item and financial contracts.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleEventItemLine : ISaleEventFinancialLine, IVoucherItemLine, IVoucherFinancialLine
    {
        decimal UnitBackOrder { get; set; }
        decimal? UnitAmountInclusive { get; set; }
    }
}
