/*
 * Entitlement line of a payment template with a payroll category id and an entitlement payroll
 * category id.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateEntitlementLine : IEmployeePaymentTemplateEntitlementLine
    {
        int PayrollCategoryId { get; set; }
        int EntitlementPayrollCategoryId { get; set; }
    }
}
