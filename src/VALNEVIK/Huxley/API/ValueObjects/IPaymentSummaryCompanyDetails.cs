/*
 * Company name, trading name and a two-line street address with city, state, postcode and country,
 * all settable strings, for payment summaries.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPaymentSummaryCompanyDetails
    {
        string CompanyName { get; set; }
        string TradingName { get; set; }
        string StreetAddress1 { get; set; }
        string StreetAddress2 { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Postcode { get; set; }
        string Country { get; set; }
    }
}
