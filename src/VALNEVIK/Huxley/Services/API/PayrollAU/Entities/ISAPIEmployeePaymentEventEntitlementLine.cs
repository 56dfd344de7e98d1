/*
 * Entitlement line of a payment event with two payroll category ids, plus hours and optional dates
 * from the hourly line.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventEntitlementLine : IEmployeePaymentEventEntitlementLine, ISAPIEmployeePaymentEventHourlyLine
    {
        int PayrollCategoryId { get; set; }
        int EntitlementPayrollCategoryId { get; set; }
    }
}
