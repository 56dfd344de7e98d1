/*
 * Expense line of a payment event with its payroll category id, expense account id, expense
 * payroll category id and a flag for whether its liability is paid.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventExpenseLine : IEmployeePaymentEventExpenseLine
    {
        int PayrollCategoryId { get; set; }
        int ExpenseAccountId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int ExpensePayrollCategoryId { get; set; }
    }
}
