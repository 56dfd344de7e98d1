/*
 * Adds a settable description to an entitlement exempt payroll category reference.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IEntitlementExemptPayrollCategorySummary : IEntitlementExemptPayrollCategoryRef
    {
        string Description { get; set; }
    }
}
