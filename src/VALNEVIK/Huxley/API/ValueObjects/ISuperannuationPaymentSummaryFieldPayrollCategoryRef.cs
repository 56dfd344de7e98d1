/*
 * Payroll category reference typed by SuperannuationPaymentSummaryFieldPayrollCategoryType; it
 * adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationPaymentSummaryFieldPayrollCategoryRef : IPayrollCategoryRef<SuperannuationPaymentSummaryFieldPayrollCategoryType>
    {
    }
}
