/*
 * Hourly wages template line with hours, an optional date range, a wages category id, an optional
 * entitlement category id and notes; it declares the hourly members itself and does not inherit
 * IEmployeePaymentTemplateHourlyLine.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentTemplateHourlyWagesLine : IEmployeePaymentTemplateLineBase, IEmployeePaymentTemplateFinancialLine
    {
        decimal Hours { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
        int HourlyWagesPayrollCategoryId { get; set; }
        int? EntitlementPayrollCategoryId { get; set; }
        string Notes { get; set; }
    }
}
