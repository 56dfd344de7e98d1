/*
 * Declares IExemptFringeBenefitPaymentSummaryField as an interface with no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IExemptFringeBenefitPaymentSummaryField
    {
    }
}
