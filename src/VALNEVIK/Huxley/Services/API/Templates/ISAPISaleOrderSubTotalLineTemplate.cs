/*
 * Sale order subtotal line; extends the line base directly, not the financial template.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderSubTotalLineTemplate : ISAPISaleOrderLineTemplateBase
    {
    }
}
