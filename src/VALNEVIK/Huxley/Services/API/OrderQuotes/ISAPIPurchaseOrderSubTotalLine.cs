/*
 * Purchase order subtotal line on the plain line base; it adds no members.
 */
namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrderSubTotalLine : ISAPIPurchaseOrderLineBase
    {
    }
}
