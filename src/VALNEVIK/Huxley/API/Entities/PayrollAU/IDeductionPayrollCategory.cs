/*
 * Settings of a deduction payroll category: the calculation basis and its period, the limit kind
 * and its period, and references to the categories that the basis and the limit draw on.
 */
using VALNEVIK.Huxley.API.Enums.Payroll;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IDeductionPayrollCategory
    {
        DeductionCalculationBasis CalculationBasis { get; set; }
        DeductionCalculationBasisPeriod CalculationBasisPeriod { get; set; }
        /// <summary>
        /// The limit kind is held apart from LimitPayrollCategory, which names the category the
        /// limit refers to.
        /// </summary>
        PayrollCategoryLimit LimitType { get; set; }
        PayrollLimitBasisPeriod LimitBasisPeriod { get; set; }
        IDeductionCalculationBasisPayrollCategoryRef CalculationBasisPayrollCategory { get; set; }
        IDeductionLimitPayrollCategoryRef LimitPayrollCategory { get; set; }
    }
}
