/*
 * A wages-exempt category reference with a settable Description added.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IWagesExemptPayrollCategorySummary : IWagesExemptPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
