/*
 * Deduction is 0 and Tax is 1, as set by their declared order.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum WagesExemptPayrollCategoryType
    {
        Deduction,
        Tax,
    }
}
