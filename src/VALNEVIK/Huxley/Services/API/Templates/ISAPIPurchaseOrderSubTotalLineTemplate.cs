/*
 * Purchase order subtotal line; extends the line base directly, not the financial template.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseOrderSubTotalLineTemplate : ISAPIPurchaseOrderLineTemplateBase
    {
    }
}
