/*
 * Exposes the allocation type of a profit split allocation, readable and writable.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API
{
    public interface IProfitSplitAllocation
    {
        ProfitSplitAllocationType AllocationType { get; set; }
    }
}
