/*
 * An enumeration with no named members; IProfitSplitAllocation uses it for AllocationType.
 */
namespace VALNEVIK.Huxley.API
{
    public enum ProfitSplitAllocationType
    {
    }
}
