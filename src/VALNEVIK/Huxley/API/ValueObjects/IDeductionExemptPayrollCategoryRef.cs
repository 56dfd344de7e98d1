/*
 * Payroll category reference typed by DeductionExemptPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IDeductionExemptPayrollCategoryRef : IPayrollCategoryRef<DeductionExemptPayrollCategoryType>
    {
    }
}
