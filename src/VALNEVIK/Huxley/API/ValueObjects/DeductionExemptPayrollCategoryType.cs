/*
 * Deduction-exempt category type enum; its only named value, Tax, is zero.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum DeductionExemptPayrollCategoryType
    {
        Tax,
    }
}
