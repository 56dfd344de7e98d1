/*
 * Purchase quote item line that is a financial, voucher item and item line, adding a nullable
 * inclusive unit amount.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseQuoteItemLine : ISAPIPurchaseQuoteFinancialLine, IVoucherItemLine, IItemLine
    {
        decimal? UnitAmountInclusive { get; set; }
    }
}
