namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Single Touch Payroll reporting category of a payroll category (its StpCategory and
    /// Stp2Category columns); 0 is a category with none set.
    /// </summary>
    public enum STPCategory
    {
        LumpSumE = 1,
    }
}
