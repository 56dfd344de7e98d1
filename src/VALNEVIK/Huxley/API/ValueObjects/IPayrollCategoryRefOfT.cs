/*
 * Adds the category type as the enum T alongside the inherited int form.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IPayrollCategoryRef<T> : IPayrollCategoryRef
    {
        T PayrollCategoryTypeEnum { get; set; }
    }
}
