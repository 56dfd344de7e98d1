namespace VALNEVIK.Huxley.BusinessLayer.Enums
{
    /// <summary>
    /// Stored Type of the employee payroll details lines of the deduction, entitlement and
    /// expense categories.
    /// </summary>
    public enum PayrollDetailsLineTypes
    {
        Deduction = 3,
        Entitlement = 5,
        Expensing = 7
    }
}
