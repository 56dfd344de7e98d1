/*
 * Time billing sale quote line: a financial line plus the voucher time billing contract.
 */
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleQuoteTimeBillingLine : ISAPISaleQuoteFinancialLine, IVoucherTimeBillingLine
    {
    }
}
