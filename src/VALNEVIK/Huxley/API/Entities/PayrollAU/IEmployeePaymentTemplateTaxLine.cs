/*
 * Tax template line that adds only a tax payroll category id to the template contracts.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateTaxLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int TaxPayrollCategoryId { get; set; }
    }
}
