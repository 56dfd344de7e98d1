/*
 * Deduction template line that joins the template base and financial contracts and adds a
 * deduction category id.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateDeductionLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        int DeductionPayrollCategoryId { get; set; }
    }
}
