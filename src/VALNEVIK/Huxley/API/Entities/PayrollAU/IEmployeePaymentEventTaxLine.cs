/*
 * Tax line of an employee payment event with a payroll category id, a flag for whether the
 * liability is paid, and a tax payroll category id.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventTaxLine : IEmployeePaymentEventLineBase, IEmployeePaymentEventFinancialLine
    {
        int PayrollCategoryId { get; set; }
        bool IsLiabilityPaid { get; set; }
        int TaxPayrollCategoryId { get; set; }
    }
}
