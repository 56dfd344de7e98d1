namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    /// <summary>
    /// Stored WageType of a wages payroll category: the queries read 0 as salary and 1 as hourly.
    /// </summary>
    public enum WagePayrollCategoryType
    {
        Salary = 0,
        Hourly = 1,
        Unlimited = 2,
    }
}
