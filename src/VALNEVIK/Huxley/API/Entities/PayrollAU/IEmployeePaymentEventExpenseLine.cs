/*
 * Expense line of an employee payment event, joined to an expense payroll category through its id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventExpenseLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
        int ExpensePayrollCategoryId { get; set; }
    }
}
