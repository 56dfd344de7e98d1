/*
 * Payroll category reference typed by ExpenseLimitPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IExpenseLimitPayrollCategoryRef : IPayrollCategoryRef<ExpenseLimitPayrollCategoryType>
    {
    }
}
