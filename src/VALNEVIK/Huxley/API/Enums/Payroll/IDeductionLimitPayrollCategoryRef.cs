/*
 * Reference to a deduction's limit payroll category, typed by DeductionLimitPayrollCategoryType.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    public interface IDeductionLimitPayrollCategoryRef : IPayrollCategoryRef<DeductionLimitPayrollCategoryType>
    {
    }
}
