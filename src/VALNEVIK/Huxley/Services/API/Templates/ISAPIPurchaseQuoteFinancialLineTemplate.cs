/*
 * Purchase quote financial line; extends the purchase quote line base, adding nothing.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseQuoteFinancialLineTemplate : ISAPIPurchaseQuoteLineTemplateBase
    {
    }
}
