/*
 * Payroll category reference typed by WagePayrollCategoryType; it adds no members.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IWagesPayrollCategoryRef : IPayrollCategoryRef<WagePayrollCategoryType>
    {
    }
}
