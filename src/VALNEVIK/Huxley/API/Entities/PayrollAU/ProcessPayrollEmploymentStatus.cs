namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    /// <summary>
    /// Which employment statuses a pay run's employee filter selects.
    /// </summary>
    public enum ProcessPayrollEmploymentStatus
    {
        AllStatus
    }
}
