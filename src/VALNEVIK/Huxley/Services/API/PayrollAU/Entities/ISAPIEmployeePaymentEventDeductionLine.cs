/*
 * Deduction line adding non-nullable ids for the payroll category and the deduction payroll
 * category, plus a liability-paid flag.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventDeductionLine : IEmployeePaymentEventDeductionLine
    {
        int PayrollCategoryId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int DeductionPayrollCategoryId { get; set; }
    }
}
