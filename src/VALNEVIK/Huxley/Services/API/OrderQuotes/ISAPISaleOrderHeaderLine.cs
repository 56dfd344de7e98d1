/*
 * Sale order header line on the plain line base plus the public header contract.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderHeaderLine : ISAPISaleOrderLineBase, ISaleOrderHeaderLine
    {
    }
}
