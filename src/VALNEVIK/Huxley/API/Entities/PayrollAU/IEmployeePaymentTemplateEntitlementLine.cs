/*
 * Entitlement template line with a category id, hours and optional start and end dates; the last
 * three repeat the members of IEmployeePaymentTemplateHourlyLine.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateEntitlementLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateHourlyLine
    {
        int EntitlementPayrollCategoryId { get; set; }
        decimal Hours { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
    }
}
