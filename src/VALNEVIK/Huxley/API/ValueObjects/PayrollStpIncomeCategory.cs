namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// StpCategory of a payroll category as the employee payroll queries name it, coded as
    /// STPCategory.
    /// </summary>
    public enum PayrollStpIncomeCategory
    {
        NotApplicable = 0,
        LumpSumE = STPCategory.LumpSumE
    }
}
