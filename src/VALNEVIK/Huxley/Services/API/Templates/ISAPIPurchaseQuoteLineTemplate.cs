/*
 * Purchase quote line template; inherits the financial line template with nothing added.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseQuoteLineTemplate : ISAPIPurchaseQuoteFinancialLineTemplate
    {
    }
}
