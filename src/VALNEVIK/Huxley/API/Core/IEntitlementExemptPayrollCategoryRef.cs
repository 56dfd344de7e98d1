/*
 * A payroll category reference typed by the entitlement exempt category type.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IEntitlementExemptPayrollCategoryRef : IPayrollCategoryRef<EntitlementExemptPayrollCategoryType>
    {
    }
}
