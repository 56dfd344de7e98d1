/*
 * Superannuation after-tax deduction line holding a payroll category id, a flag for whether the
 * liability is paid, and a second category id of its own kind.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventSuperannuationDeductionAfterTaxLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
        int PayrollCategoryId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int SuperannuationDeductionAfterTaxPayrollCategoryId { get; set; }
    }
}
