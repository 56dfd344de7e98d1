namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// An employee's employment basis; stored as an int (2, Other, is left out of payment summaries).
    /// </summary>
    public enum EmploymentType
    {
        Individual = 0,
        LabourHire = 1,
        Other = 2
    }
}
