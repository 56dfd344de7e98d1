/*
 * Declares no members; it only names an exempt fringe benefit employee summary field.
 */
using VALNEVIK.Huxley.API;
namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIExemptFringeBenefitEmployeePaymentSummaryField
    {
    }
}
