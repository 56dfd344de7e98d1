/*
 * Payroll category reference typed by ExpenseExemptPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IExpenseExemptPayrollCategoryRef : IPayrollCategoryRef<ExpenseExemptPayrollCategoryType>
    {
    }
}
