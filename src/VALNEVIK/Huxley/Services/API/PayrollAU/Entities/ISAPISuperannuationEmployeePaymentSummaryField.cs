/*
 * Superannuation employee payment summary field, in the reportable employee field family.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPISuperannuationEmployeePaymentSummaryField : ISAPIReportableEmployeePaymentSummaryField, ISuperannuationEmployeePaymentSummaryField
    {
    }
}
