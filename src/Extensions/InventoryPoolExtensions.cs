/*
 * Sorts inventory pools into a fixed, repeatable order.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Extensions
{
    public static class InventoryPoolExtensions
    {
        public static IEnumerable<ISAPIInventoryPool> AsOrderedList(this IEnumerable<ISAPIInventoryPool> inventoryPools)
        {
            // An empty sequence is returned as is rather than wrapped in an ordering.
            if (!inventoryPools.Any())
                return inventoryPools;

            // Item first, then location, pool type, cost and quantity, with Id as the final
            // tie-breaker.
            return inventoryPools.OrderBy(x => x.ItemId)
                .ThenBy(x => x.LocationId)
                .ThenBy(x => x.PoolType)
                .ThenBy(x => x.ActualCost)
                .ThenBy(x => x.Quantity)
                .ThenBy(x => x.Id);
        }
    }
}
