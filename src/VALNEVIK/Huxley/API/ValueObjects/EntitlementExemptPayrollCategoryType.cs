/*
 * Entitlement-exempt category type enum; its only named value, Wages, is zero.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum EntitlementExemptPayrollCategoryType
    {
        Wages,
    }
}
