namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Stp2Category of a payroll category as the employee payroll queries name it, coded as
    /// STPCategory.
    /// </summary>
    public enum PayrollStp2IncomeCategory
    {
        NotApplicable = 0,
        LumpSumE = STPCategory.LumpSumE
    }
}
