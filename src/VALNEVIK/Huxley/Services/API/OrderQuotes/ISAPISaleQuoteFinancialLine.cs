/*
 * Sale quote financial line joining the line base, the voucher financial line and the public
 * financial contract.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleQuoteFinancialLine : ISAPISaleQuoteLineBase, IVoucherFinancialLine, ISaleQuoteFinancialLine
    {
    }
}
