/*
 * Payment template line with a payroll category id and a decimal amended amount.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateLine : IEmployeePaymentTemplateLine
    {
        int PayrollCategoryId { get; set; }
        decimal AmendedAmount { get; set; }
    }
}
