/*
 * Settings of a wages payroll category. They cover the pay rate choice and wage type, the rate
 * multiplier and fixed hourly rate, super guarantee exclusion, automatic base adjustment, and a
 * description.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IWagesPayrollCategory
    {
        HourlyWagesPayRate PayRate { get; set; }
        WagePayrollCategoryType WageType { get; set; }
        bool IsExcludedFromSuperGuarantee { get; set; }
        string Description { get; set; }
        decimal PayRateMultiplier { get; set; }
        decimal FixedHourlyPayRate { get; set; }
        bool AutoAdjustBase { get; set; }
    }
}
