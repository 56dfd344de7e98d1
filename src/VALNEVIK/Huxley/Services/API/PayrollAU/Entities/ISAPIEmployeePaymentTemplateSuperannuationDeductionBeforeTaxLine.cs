/*
 * Before-tax superannuation deduction line of a payment template with its payroll category id and
 * before-tax category id.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine : IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine
    {
        int PayrollCategoryId { get; set; }
        int SuperannuationDeductionBeforeTaxPayrollCategoryId { get; set; }
    }
}
