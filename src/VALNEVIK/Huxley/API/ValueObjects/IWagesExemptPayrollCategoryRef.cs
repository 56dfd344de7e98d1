/*
 * Payroll category reference typed by WagesExemptPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IWagesExemptPayrollCategoryRef : IPayrollCategoryRef<WagesExemptPayrollCategoryType>
    {
    }
}
