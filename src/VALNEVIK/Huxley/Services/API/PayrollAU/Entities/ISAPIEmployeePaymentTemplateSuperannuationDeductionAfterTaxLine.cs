/*
 * After-tax superannuation deduction line of a payment template with its payroll category id and
 * after-tax category id.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine : IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine
    {
        int PayrollCategoryId { get; set; }
        int SuperannuationDeductionAfterTaxPayrollCategoryId { get; set; }
    }
}
