/*
 * Enum with no named values; instances are bare numbers, default zero.
 */
namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    public enum SuperDeductionAfterTaxContributionBasis
    {
    }
}
