namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Stp2Category of a payroll category, coded as STPCategory.
    /// </summary>
    public enum STP2Category
    {
        Undefined = 0,
        LumpSumE = STPCategory.LumpSumE
    }
}
