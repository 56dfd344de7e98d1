/*
 * Adds a settable description to an expense exempt payroll category reference.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IExpenseExemptPayrollCategorySummary : IExpenseExemptPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
