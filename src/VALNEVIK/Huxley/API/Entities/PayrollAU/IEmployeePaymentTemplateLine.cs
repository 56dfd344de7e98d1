/*
 * General template line with a payroll category id and a decimal amended amount held beside the
 * financial Amount.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int PayrollCategoryId { get; set; }
        decimal AmendedAmount { get; set; }
    }
}
