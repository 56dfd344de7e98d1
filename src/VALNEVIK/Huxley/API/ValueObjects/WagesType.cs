namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Stored WageType of a wages payroll category (the codes of WagePayrollCategoryType).
    /// </summary>
    public enum WagesType
    {
        Salary = 0,
        Hourly = 1
    }
}
