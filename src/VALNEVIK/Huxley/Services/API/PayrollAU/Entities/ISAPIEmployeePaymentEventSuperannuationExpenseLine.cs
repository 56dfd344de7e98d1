/*
 * Superannuation expense line of a payment event that is also a financial line, so it has an
 * account id and job allocations besides its expense account, category ids and liability-paid
 * flag.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventSuperannuationExpenseLine : IEmployeePaymentEventSuperannuationExpenseLine, ISAPIEmployeePaymentEventFinancialLine
    {
        int PayrollCategoryId { get; set; }
        int ExpenseAccountId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int SuperannuationExpensePayrollCategoryId { get; set; }
    }
}
