/*
 * A state payroll tax category reference with a settable Description added.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IStatePayrollTaxPayrollCategorySummary : IStatePayrollTaxPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
