/*
 * Superannuation category settings: a calculation basis and its period, a limit type and its basis
 * period, and references to the payroll categories used as the basis and as the limit. Every
 * property is settable.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationPayrollCategory
    {
        SuperannuationCalculationBasis CalculationBasis { get; set; }
        SuperannuationCalculationBasisPeriod CalculationBasisPeriod { get; set; }
        PayrollCategoryLimit LimitType { get; set; }
        SuperLimitBasisPeriod LimitBasisPeriod { get; set; }
        ISuperannuationCalculationBasisPayrollCategoryRef CalculationBasisPayrollCategory { get; set; }
        ISuperannuationLimitPayrollCategoryRef LimitPayrollCategory { get; set; }
    }
}
