/*
 * Expense line of a pay liability event, carrying the expense payroll category id.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPayLiabilityEventExpenseLine : ISAPIPayLiabilityEventLineBase, IPayLiabilityEventExpenseLine
    {
        int ExpensePayrollCategoryId { get; set; }
    }
}
