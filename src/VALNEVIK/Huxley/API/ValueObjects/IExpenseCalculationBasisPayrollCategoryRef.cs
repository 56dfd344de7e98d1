/*
 * Payroll category reference typed by ExpenseCalculationBasisPayrollCategoryType; it adds no
 * members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IExpenseCalculationBasisPayrollCategoryRef : IPayrollCategoryRef<ExpenseCalculationBasisPayrollCategoryType>
    {
    }
}
