/*
 * A typed payroll category reference with a settable Description added.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPayrollCategorySummary<T> : IPayrollCategoryRef<T>
    {
        string Description { get; set; }
    }
}
