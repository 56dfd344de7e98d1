/*
 * Sale quote header line on the plain line base; it adds no members.
 */
namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleQuoteHeaderLine : ISAPISaleQuoteLineBase
    {
    }
}
