/*
 * Tax line of a payment event with two payroll category ids and a liability-paid flag.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventTaxLine : IEmployeePaymentEventTaxLine
    {
        int PayrollCategoryId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int TaxPayrollCategoryId { get; set; }
    }
}
