/*
 * Base of payroll categories as aggregate roots, holding their STP and STP2 category values.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IPayrollCategoryBase : IAggregateRoot
    {
        STPCategory StpCategory { get; set; }
        STPCategory Stp2Category { get; set; }
    }
}
