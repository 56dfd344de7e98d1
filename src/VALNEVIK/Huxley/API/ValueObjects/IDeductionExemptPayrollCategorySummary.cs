/*
 * A deduction-exempt category reference with a settable Description added.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IDeductionExemptPayrollCategorySummary : IDeductionExemptPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
