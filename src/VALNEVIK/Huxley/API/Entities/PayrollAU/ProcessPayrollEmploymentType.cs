namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    /// <summary>
    /// Which employment bases a pay run's employee filter selects.
    /// </summary>
    public enum ProcessPayrollEmploymentType
    {
        All
    }
}
