/*
 * Purchase quote financial line: the quote line base plus the financial line base.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseQuoteFinancialLine : ISAPIPurchaseQuoteLineBase, IFinancialLineBase
    {
    }
}
