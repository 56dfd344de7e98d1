/*
 * Payroll category ids of a before-tax superannuation deduction line; it does not extend the line
 * base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine
    {
        int PayrollCategoryId { get; set; }
        int SuperannuationDeductionBeforeTaxPayrollCategoryId { get; set; }
    }
}
