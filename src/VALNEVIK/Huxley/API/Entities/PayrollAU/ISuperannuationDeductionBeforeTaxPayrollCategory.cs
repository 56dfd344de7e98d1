/*
 * Before-tax superannuation deduction category, holding its contribution basis.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface ISuperannuationDeductionBeforeTaxPayrollCategory
    {
        SuperDeductionBeforeTaxContributionBasis ContributionBasis { get; set; }
    }
}
