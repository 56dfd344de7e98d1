/*
 * A financial sale quote line that is also a voucher item line, with a nullable
 * UnitAmountInclusive.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteItemLine : ISaleQuoteFinancialLine, IVoucherItemLine
    {
        decimal? UnitAmountInclusive { get; set; }
    }
}
