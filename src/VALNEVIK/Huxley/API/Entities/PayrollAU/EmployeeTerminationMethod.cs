namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    /// <summary>
    /// How an employee's employment ended; stored as an int on the termination row.
    /// </summary>
    public enum EmployeeTerminationMethod
    {
        Unspecified,
        NotProvided
    }
}
