/*
 * Superannuation expense template line with an expense account id and its own category id; unlike
 * the event form, it has no general PayrollCategoryId.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateSuperannuationExpenseLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int ExpenseAccountId { get; set; }
        int SuperannuationExpensePayrollCategoryId { get; set; }
    }
}
