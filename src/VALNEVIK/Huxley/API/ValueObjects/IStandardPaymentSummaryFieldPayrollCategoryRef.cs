/*
 * Payroll category reference typed by StandardPaymentSummaryFieldPayrollCategoryType; it adds no
 * members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IStandardPaymentSummaryFieldPayrollCategoryRef : IPayrollCategoryRef<StandardPaymentSummaryFieldPayrollCategoryType>
    {
    }
}
