namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// Stored ContributionBasis of a superannuation expense payroll category.
    /// </summary>
    public enum EmployerContributionBasisType
    {
        CalculateFromSuperannuationGuaranteeMonthlyEarningsLimit = 3
    }
}
