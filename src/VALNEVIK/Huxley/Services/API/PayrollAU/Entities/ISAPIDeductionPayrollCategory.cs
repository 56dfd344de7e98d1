/*
 * Deduction payroll category joining the payroll category and deduction contracts, with a Clone
 * that returns this interface type rather than a base type.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIDeductionPayrollCategory : ISAPIPayrollCategory, IPayrollCategoryBase, IDeductionPayrollCategory
    {
        ISAPIDeductionPayrollCategory Clone();
    }
}
