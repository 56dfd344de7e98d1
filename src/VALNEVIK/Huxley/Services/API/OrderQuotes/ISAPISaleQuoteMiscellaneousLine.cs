/*
 * Miscellaneous sale quote line; it adds nothing to the financial line.
 */
namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleQuoteMiscellaneousLine : ISAPISaleQuoteFinancialLine
    {
    }
}
