/*
 * A superannuation-exempt category reference with a settable Description added.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationExemptPayrollCategorySummary : ISuperannuationExemptPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
