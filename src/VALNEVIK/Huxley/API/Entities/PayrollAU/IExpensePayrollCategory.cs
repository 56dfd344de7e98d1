/*
 * Settings of an expense payroll category. They hold the calculation basis and its period, the
 * limit type and the limit's basis period. They also hold references to the payroll categories
 * that the calculation and the limit are based on.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IExpensePayrollCategory
    {
        ExpenseCalculationBasis CalculationBasis { get; set; }
        ExpenseCalculationBasisPeriod CalculationBasisPeriod { get; set; }
        PayrollCategoryLimit LimitType { get; set; }
        PayrollLimitBasisPeriod LimitBasisPeriod { get; set; }
        IExpenseCalculationBasisPayrollCategoryRef CalculationBasisPayrollCategory { get; set; }
        IExpenseLimitPayrollCategoryRef LimitPayrollCategory { get; set; }
    }
}
