/*
 * Superannuation before-tax deduction template line holding a general payroll category id and a
 * category id of its own kind.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int PayrollCategoryId { get; set; }
        int SuperannuationDeductionBeforeTaxPayrollCategoryId { get; set; }
    }
}
