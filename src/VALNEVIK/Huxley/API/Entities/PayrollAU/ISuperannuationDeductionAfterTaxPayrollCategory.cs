/*
 * After-tax superannuation deduction category, holding its contribution basis.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface ISuperannuationDeductionAfterTaxPayrollCategory
    {
        SuperDeductionAfterTaxContributionBasis ContributionBasis { get; set; }
    }
}
