/*
 * Superannuation expense category, holding its contribution basis.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface ISuperannuationExpensePayrollCategory
    {
        ExpensePayrollCategoryContributionBasis ContributionBasis { get; set; }
    }
}
