namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    /// <summary>
    /// How an entitlement category accrues its hours.
    /// </summary>
    public enum EntitlementCalculationBasis
    {
        Percentage
    }
}
