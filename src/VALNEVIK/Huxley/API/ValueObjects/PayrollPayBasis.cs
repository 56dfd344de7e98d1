namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Stored PayBasis of an employee's payroll details, coded as the wage types (0 salary,
    /// 1 hourly).
    /// </summary>
    public enum PayrollPayBasis
    {
        Salary = 0,
        Hourly = 1
    }
}
