namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The employment basis reported through Single Touch Payroll, derived from an employee's
    /// employment basis and status.
    /// </summary>
    public enum StpEmploymentBasis
    {
        FullTime,
        PartTime,
        Casual,
        LabourHire,
        NonEmployee
    }
}
