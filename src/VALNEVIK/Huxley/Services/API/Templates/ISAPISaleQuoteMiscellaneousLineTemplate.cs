/*
 * Sale quote miscellaneous line; inherits the financial line template with nothing added.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleQuoteMiscellaneousLineTemplate : ISAPISaleQuoteFinancialLineTemplate
    {
    }
}
