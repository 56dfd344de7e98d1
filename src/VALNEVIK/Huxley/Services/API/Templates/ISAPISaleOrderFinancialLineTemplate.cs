/*
 * Sale order financial line; extends the sale order line base, adding nothing.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderFinancialLineTemplate : ISAPISaleOrderLineTemplateBase
    {
    }
}
