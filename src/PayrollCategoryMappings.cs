/*
 * Holds one shared map for each of the four narrowed category types. Indexing any of them keeps
 * the enum's numeric code as the PayrollCategoryType, and throws KeyNotFoundException when that
 * code names no payroll category type.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer
{
    /// <summary>
    /// The payroll category type named by the calculation basis and limit references of the
    /// deduction and expense categories.
    /// </summary>
    public static class PayrollCategoryMappings
    {
        /// <summary>
        /// The maps hold no state, so all callers can share them. For example, a deduction basis
        /// with code 3 reads back as PayrollCategoryType 3, if that value is defined.
        /// </summary>
        public static readonly PayrollCategoryTypeMap<DeductionCalculationBasisPayrollCategoryType> DeductionCalculationPayrollCategoryMap = new PayrollCategoryTypeMap<DeductionCalculationBasisPayrollCategoryType>();

        public static readonly PayrollCategoryTypeMap<DeductionLimitPayrollCategoryType> DeductionLimitPayrollCategoryMap = new PayrollCategoryTypeMap<DeductionLimitPayrollCategoryType>();

        /// <summary>
        /// The expense maps convert the same way; only the enum each one accepts differs.
        /// </summary>
        public static readonly PayrollCategoryTypeMap<ExpenseCalculationBasisPayrollCategoryType> ExpenseCalculationPayrollCategoryMap = new PayrollCategoryTypeMap<ExpenseCalculationBasisPayrollCategoryType>();

        public static readonly PayrollCategoryTypeMap<ExpenseLimitPayrollCategoryType> ExpenseLimitPayrollCategoryMap = new PayrollCategoryTypeMap<ExpenseLimitPayrollCategoryType>();
    }
}
