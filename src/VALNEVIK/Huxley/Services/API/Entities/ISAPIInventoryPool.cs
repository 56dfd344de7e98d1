/*
 * Service-layer inventory pool that ties an item id to a location id, with a pool type, a
 * quantity, an actual cost and a closed flag, as an aggregate root.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIInventoryPool : IAggregateRoot
    {
        decimal ActualCost { get; set; }
        bool IsClosed { get; set; }
        int ItemId { get; set; }
        int LocationId { get; set; }
        InventoryPoolType PoolType { get; set; }
        /// <summary>
        /// Quantity is a double while ActualCost is a decimal, so the two follow different rounding
        /// rules.
        /// </summary>
        double Quantity { get; set; }
    }
}
