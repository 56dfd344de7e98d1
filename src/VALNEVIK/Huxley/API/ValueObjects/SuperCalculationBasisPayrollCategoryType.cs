/*
 * Has no named members, so even its default value 0 is unnamed.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum SuperCalculationBasisPayrollCategoryType
    {
    }
}
