/*
 * Payroll category ids of an after-tax superannuation deduction line; it does not extend the line
 * base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine
    {
        int PayrollCategoryId { get; set; }
        int SuperannuationDeductionAfterTaxPayrollCategoryId { get; set; }
    }
}
