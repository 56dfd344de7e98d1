/*
 * A business object holding an item id, a settable auto-build and a read-only last price.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoriedItem : IBusinessObject
    {
        int ItemId { get; set; }
        IItemAutoBuild ItemAutoBuild { get; set; }
        decimal LastPrice { get; }
    }
}
