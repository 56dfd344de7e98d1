/*
 * An empty enum: every value, including the default 0, comes from a cast.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum SuperannuationPaymentSummaryFieldPayrollCategoryType
    {
    }
}
