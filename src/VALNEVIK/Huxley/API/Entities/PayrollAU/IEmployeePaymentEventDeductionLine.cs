/*
 * Deduction line of an employee payment event, joined to a deduction payroll category through its
 * id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventDeductionLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
        int DeductionPayrollCategoryId { get; set; }
    }
}
