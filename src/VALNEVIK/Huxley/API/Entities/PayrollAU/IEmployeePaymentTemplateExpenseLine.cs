/*
 * Expense template line that adds an expense payroll category id and an expense account id.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateExpenseLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int ExpensePayrollCategoryId { get; set; }
        int ExpenseAccountId { get; set; }
    }
}
