/*
 * A reportable employee payment summary field with no members of its own.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationEmployeePaymentSummaryField : IReportableEmployeePaymentSummaryField
    {
    }
}
