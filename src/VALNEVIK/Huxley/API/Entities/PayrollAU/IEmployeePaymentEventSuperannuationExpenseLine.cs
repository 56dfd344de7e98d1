/*
 * Superannuation expense line holding a payroll category id, an expense account id, a flag for
 * whether the liability is paid, and a second category id of its own kind.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventSuperannuationExpenseLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
        int PayrollCategoryId { get; set; }
        int ExpenseAccountId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int SuperannuationExpensePayrollCategoryId { get; set; }
    }
}
