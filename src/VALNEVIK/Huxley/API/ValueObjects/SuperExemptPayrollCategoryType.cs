/*
 * Its one member, System, is 0, the same as the enum's default.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public enum SuperExemptPayrollCategoryType
    {
        System,
    }
}
