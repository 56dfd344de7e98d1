/*
 * LimitCategory is 0 and the default; NoLimit 1, PayrollCategory 2.
 */
namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    public enum PayrollCategoryLimit
    {
        LimitCategory,
        NoLimit,
        PayrollCategory,
    }
}
