/*
 * After-tax superannuation deduction line of a payment event, with two payroll category ids and a
 * flag for whether its liability is paid.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine : IEmployeePaymentEventSuperannuationDeductionAfterTaxLine
    {
        int PayrollCategoryId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int SuperannuationDeductionAfterTaxPayrollCategoryId { get; set; }
    }
}
