/*
 * Answers inventory questions about item quantities and values by reading pool rows and
 * inventoried item rows through a unit of work that the caller supplies and owns. The class keeps
 * no state, so each call reads the tables afresh and the caller decides what transaction or
 * context the reads share. Some methods pull rows into memory with ToList before they sum, group
 * or order them, and others return deferred queries that run only when the caller enumerates them.
 * Pool lookups filter on item, location, open state and pool type, and the cost-matching lookups
 * fall back to any cost when no pool has the exact cost.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using System.Linq;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Extensions;
    using VALNEVIK.Huxley.BusinessLayer.Enums;
    using VALNEVIK.Huxley.Services.API.Entities;

    public class InventoryPoolRepository : Repository<ISAPIInventoryPool>, IInventoryPoolRepository
    {
        /// <summary>
        /// The profile is only passed on to the base repository, and this class adds no fields of
        /// its own.
        /// </summary>
        public InventoryPoolRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Sums the quantities of open pools of every type for one item at one location. The rows
        /// are loaded first, so the rounding below runs in .NET and not in the query.
        /// </summary>
        public double GetQuantityOnHandByItemAndLocation(IUnitOfWork uow, int itemId, int locationId)
        {
            var quantitiesQuery = uow.GetTable<InventoryPool>().
                Where(i => i.ItemId == itemId &&
                           i.LocationId == locationId &&
                           i.IsClosed == false).
                Select(x => x.Quantity).
                ToList();

            // Each quantity is rounded to six decimals, with midpoints away from zero, before it
            // is added, so 2.3333333 counts as 2.333333. An item with no open pools at that
            // location yields 0.
            return !quantitiesQuery.Any()
                ? 0
                : quantitiesQuery.
                      Sum(l => System.Math.Round(l, 6, System.MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Value is the inventoried item's CurrentValueOnHandForPurchases plus quantity ×
        /// ActualCost for every open pool whose type is not Normal. For example, an item value of
        /// 100 plus one such pool with quantity 3 and cost 5 gives 115. The double-to-decimal cast
        /// throws OverflowException for a quantity outside decimal's range.
        /// </summary>
        public decimal GetCurrentValueByItemId(IUnitOfWork uow, int itemId)
        {
            var posPoolResults = uow.GetTable<InventoryPool>().
                Where(pool => pool.ItemId == itemId &&
                              pool.Type != (int)InventoryPoolType.Normal &&
                              pool.IsClosed == false).
                Select(pool => new { pool.Quantity, pool.ActualCost }).
                ToList();

            var onHandForSaleResults = uow.GetTable<InventoriedItem>().
                Where(inventoriedItem => inventoriedItem.ItemId == itemId).
                Select(inventoriedItem => new { inventoriedItem.CurrentValueOnHandForPurchases }).
                ToList();

            return (onHandForSaleResults.Any() ? onHandForSaleResults.Sum(i => i.CurrentValueOnHandForPurchases) : 0) +
                (posPoolResults.Any() ? posPoolResults.Sum(p => (decimal)p.Quantity * p.ActualCost) : 0);
        }

        /// <summary>
        /// Unlike the location version, this sum runs inside the query with no rounding. The Any
        /// check returns 0 for an item with no open pools, so Sum never runs over an empty set.
        /// </summary>
        public double GetQuantityOnHandByItem(IUnitOfWork uow, int itemId)
        {
            var quantitiesQuery = uow.GetTable<InventoryPool>().
                Where(i => i.ItemId == itemId &&
                           i.IsClosed == false);

            return !quantitiesQuery.Any()
                ? 0
                : quantitiesQuery.
                      Sum(l => l.Quantity);
        }

        /// <summary>
        /// With onlyHasNegPool set, the result holds only the items that have an open Negative
        /// pool, each mapped to true. Otherwise it holds one entry per inventoried item row among
        /// the requested ids, and items with no inventoried item row are left out. ToDictionary
        /// throws ArgumentException if two inventoried item rows share an ItemId.
        /// </summary>
        public IDictionary<int, bool> CheckIsAnyNegPoolToOffset(
            IUnitOfWork uow,
            IEnumerable<int> itemIds,
            bool onlyHasNegPool)
        {
            // The set removes duplicate ids and gives both queries one fixed collection, so
            // itemIds is enumerated only once.
            IEnumerable<int> itemIdsCache = new HashSet<int>(itemIds);

            // Grouping by ItemId reduces many open Negative pools of one item to a single row, so
            // the join below adds at most one match per inventoried item.
            var hasNegPoolQuery = uow.GetTable<InventoryPool>().
                                      Where(pool => pool.IsClosed == false).
                                      Where(pool => itemIdsCache.Contains(pool.ItemId) && pool.Type == (int)InventoryPoolType.Negative).
                                      GroupBy(pool => pool.ItemId).
                                      Select(itemGroup => new { ItemId = itemGroup.Key });

            if (onlyHasNegPool)
            {
                return hasNegPoolQuery.ToDictionary(i => i.ItemId, i => true);
            }

            // The GroupJoin with DefaultIfEmpty acts as a left join, so inventoried items with no
            // open Negative pool stay in the result, and the flag is read from the joined group.
            var invItemHasNegPoolItemSumQuery = uow.GetTable<InventoriedItem>().
                                                    Where(invItem => itemIdsCache.Contains(invItem.ItemId)).
                                                    GroupJoin(
                                                        hasNegPoolQuery,
                                                        invItem => invItem.ItemId,
                                                        itemSum => itemSum.ItemId,
                                                        (invItem, itemSums) => new { invItem, itemSums }).
                                                    SelectMany(
                                                        h => h.itemSums.DefaultIfEmpty(),
                                                        (h, itemSum) =>
                                                            new
                                                                {
                                                                    h.invItem.ItemId,
                                                                    HasNegPool = itemSum.ItemId != null
                                                                }).
                                                    ToDictionary(i => i.ItemId, i => i.HasNegPool);

            return invItemHasNegPoolItemSumQuery;
        }

        /// <summary>
        /// Count and value per item add the inventoried item's purchase quantity and value to the
        /// totals of its open pools that are not Normal. For example, a row with quantity 10 and
        /// value 200, plus pools (2 at 4) and (1 at 6), gives count 13 and value 214. Ids with
        /// pools but no inventoried item row are left out of the result.
        /// </summary>
        public IDictionary<int, CountAndValue> GetCurrentCountAndValueByItemIds(IUnitOfWork uow, IEnumerable<int> itemIds)
        {
            IEnumerable<int> itemIdsCache = new HashSet<int>(itemIds);

            var poolByItemIdSumQuery = uow.GetTable<InventoryPool>().
                                           Where(pool => pool.IsClosed == false).
                                           Where(pool => itemIdsCache.Contains(pool.ItemId) && pool.Type != (int)InventoryPoolType.Normal).
                                           Select(pool => new { pool.ItemId, pool.Quantity, pool.ActualCost }).
                                           ToList().
                                           GroupBy(pool => pool.ItemId).
                                           Select(itemGroup =>
                                               new
                                                   {
                                                       ItemId = itemGroup.Key,
                                                       ItemCount = itemGroup.Sum(i => i.Quantity),
                                                       TotalCost = itemGroup.Sum(i => (decimal)i.Quantity * i.ActualCost)
                                                   }).
                                           ToList();

            // The inventoried items are loaded too, so this left join runs in memory, where a
            // missing pool total really is null and counts as 0 and 0m.
            var invItemPoolQuery = uow.GetTable<InventoriedItem>().
                                       Where(invItem => itemIdsCache.Contains(invItem.ItemId)).
                                       Select(invItem => new { invItem.ItemId, invItem.QuantityOnHandForPurchases, invItem.CurrentValueOnHandForPurchases }).
                                       ToList().
                                       GroupJoin(
                                           poolByItemIdSumQuery,
                                           ii => ii.ItemId,
                                           itemSum => itemSum.ItemId,
                                           (ii, itemSums) => new { ii, itemSums }).
                                       SelectMany(
                                           a => a.itemSums.DefaultIfEmpty(),
                                           (a, itemSum) =>
                                               new
                                                   {
                                                       a.ii.ItemId,
                                                       ItemCount = (itemSum == null ? 0 : itemSum.ItemCount) + a.ii.QuantityOnHandForPurchases,
                                                       TotalValue = (itemSum == null ? 0m : itemSum.TotalCost)  + a.ii.CurrentValueOnHandForPurchases
                                                   }).
                                       ToDictionary(
                                           i => i.ItemId,
                                           i => new CountAndValue(i.ItemCount, i.TotalValue));

            return invItemPoolQuery;
        }

        /// <summary>
        /// Counts open pools of every type except Negative for the item at the location. The sum
        /// runs in the query, and the Any check returns 0 when nothing matches.
        /// </summary>
        public double GetQuantityOnHandForPurchasesAndAdjustmentsByLocation(IUnitOfWork uow, int itemId, int locationId)
        {
            var quantitiesQuery = uow.GetTable<InventoryPool>().
                Where(i => i.ItemId == itemId &&
                           i.LocationId == locationId &&
                           i.IsClosed == false &&
                           i.Type != (int)InventoryPoolType.Negative);

            return !quantitiesQuery.Any()
                ? 0
                : quantitiesQuery.
                      Sum(l => l.Quantity);
        }

        /// <summary>
        /// FirstOrDefault returns 0 when no pool has that RecordID, so a caller can't tell a
        /// missing pool from one whose LocationId is 0.
        /// </summary>
        public int GetLocationIdByInventoryPoolId(IUnitOfWork uow, int invPoolId)
        {
            var locationIdQuery = uow.GetTable<InventoryPool>().
                Where(l => l.RecordID == invPoolId).
                Select(l => l.LocationId);

            return locationIdQuery.FirstOrDefault();
        }

        /// <summary>
        /// Checks across all items and locations, and true means at least one open pool of the
        /// given type exists.
        /// </summary>
        public bool HasOpenInventoryPool(IUnitOfWork uow, InventoryPoolType inventoryPoolType)
        {
            return uow.GetTable<InventoryPool>().
                Any(i => i.Type == (int)inventoryPoolType && !i.IsClosed);
        }

        /// <summary>
        /// When open Normal pools exist, the deferred query itself is returned, so each enumeration
        /// by the caller runs it again and may see rows that changed after the Any check.
        /// </summary>
        public IEnumerable<IInventoryPool> GetOpenNormalPool(IUnitOfWork uow)
        {
            var query = uow.GetTable<InventoryPool>().
                Where(i => i.Type == (int)InventoryPoolType.Normal && !i.IsClosed);

            return query.Any() ? (IEnumerable<IInventoryPool>)query : new List<IInventoryPool>();
        }

        /// <summary>
        /// Works like GetOpenNormalPool but for Negative pools, and returns an empty list when none
        /// are open.
        /// </summary>
        public IEnumerable<IInventoryPool> GetOpenNegativePool(IUnitOfWork uow)
        {
            var query = uow.GetTable<InventoryPool>().
                Where(i => i.Type == (int)InventoryPoolType.Negative && !i.IsClosed);

            return query.Any() ? (IEnumerable<IInventoryPool>)query : new List<IInventoryPool>();
        }

        /// <summary>
        /// Sums open Normal and Negative pools across all locations, leaving out other pool types,
        /// and returns 0 when none match.
        /// </summary>
        public double GetNormalAndNegativePoolQuantityOnHandByItem(IUnitOfWork uow, int itemId)
        {
            var quantitiesQuery = uow.GetTable<InventoryPool>().
                Where(i => i.ItemId == itemId &&
                           (i.Type == (int)InventoryPoolType.Normal || i.Type == (int)InventoryPoolType.Negative) &&
                           i.IsClosed == false);

            return !quantitiesQuery.Any()
                ? 0
                : quantitiesQuery.
                      Sum(l => l.Quantity);
        }

        /// <summary>
        /// Built like GetCurrentValueByItemId, but only open Negative pools add quantity ×
        /// ActualCost. For example, an item value of 50 plus a Negative pool with quantity -3 and
        /// cost 4 gives 38.
        /// </summary>
        public decimal GetCurrentValueFromNormalAndNegativePoolByItem(IUnitOfWork uow, int itemId)
        {
            var posPoolResults = uow.GetTable<InventoryPool>().
                Where(pool => pool.ItemId == itemId &&
                              pool.Type == (int)InventoryPoolType.Negative &&
                              !pool.IsClosed).
                Select(pool => new { pool.Quantity, pool.ActualCost }).
                ToList();

            var onHandForSaleResults = uow.GetTable<InventoriedItem>().
                Where(inventoriedItem => inventoriedItem.ItemId == itemId).
                Select(inventoriedItem => new { inventoriedItem.CurrentValueOnHandForPurchases }).
                ToList();

            return (onHandForSaleResults.Any() ? onHandForSaleResults.Sum(i => i.CurrentValueOnHandForPurchases) : 0) +
                (posPoolResults.Any() ? posPoolResults.Sum(p => (decimal)p.Quantity * p.ActualCost) : 0);
        }

        /// <summary>
        /// A null type returns every pool, closed ones included, and in both cases the query is
        /// deferred for the caller to compose.
        /// </summary>
        public IQueryable<ISAPIInventoryPool> GetInventoryPoolsByType(IUnitOfWork unitOfWork, InventoryPoolType? type)
        {
            var queryable = type.HasValue
                                ? unitOfWork.GetTable<InventoryPool>().Where(p => p.Type == (int)type.Value)
                                : unitOfWork.GetTable<InventoryPool>();

            return queryable;
        }

        /// <summary>
        /// The join returns one row for each matching transaction, so a pool with several
        /// transactions for the event appears more than once.
        /// </summary>
        public IQueryable<ISAPIInventoryPool> GetInventoryPoolsByInventoryTransactionBusinessEventId(IUnitOfWork unitOfWork, int businessEventId)
        {
            // we want to retrieve the pools that have associated inventory transactions, which had the businessEventID set
            var query = from pool in unitOfWork.GetTable<InventoryPool>()
                        join invTran in unitOfWork.GetTable<InventoryTransaction>() on pool.RecordID equals invTran.InventoryPoolId
                        where invTran.BusinessEventId == businessEventId
                        select pool;

            return query;
        }

        /// <summary>
        /// Delegates to the typed lookup with the Normal pool type.
        /// </summary>
        public ISAPIInventoryPool GetFirstAverageCostPool(IUnitOfWork unitOfWork, int itemId, int locationId, decimal? poolCost)
        {
            return this.GetFirstOpenPoolByType(unitOfWork, itemId, locationId, InventoryPoolType.Normal, poolCost);
        }

        /// <summary>
        /// Delegates to the typed lookup with the Negative pool type.
        /// </summary>
        public ISAPIInventoryPool GetFirstNegativePool(IUnitOfWork unitOfWork, int itemId, int locationId, decimal? poolCost)
        {
            return this.GetFirstOpenPoolByType(unitOfWork, itemId, locationId, InventoryPoolType.Negative, poolCost);
        }

        /// <summary>
        /// Without a type, pools of any type qualify. Candidates need a non-zero quantity at the
        /// item and location, and the closed filter and ordering are applied in memory after
        /// ToList, so closed rows are loaded too.
        /// </summary>
        public ISAPIInventoryPool GetFirstOpenPool(IUnitOfWork unitOfWork, int itemId, int locationId, InventoryPoolType? type, decimal? poolCost)
        {
            if (type.HasValue)
            {
                return this.GetFirstOpenPoolByType(unitOfWork, itemId, locationId, type.Value, poolCost);
            }

            if (poolCost.HasValue)
            {
				// The first try keeps only pools whose ActualCost equals the requested cost
				// exactly.
				var first = unitOfWork.GetTable<InventoryPool>().
					Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId && i.ActualCost == poolCost.Value).
					ToList().AsOrderedList().
					FirstOrDefault(p => !p.IsClosed);
				// If no open pool has that cost, the search repeats without the cost filter. For
				// example, asking for cost 5 when only open pools at costs 4 and 6 exist returns
				// whichever of those AsOrderedList puts first.
				if(first == null)
				{
					return unitOfWork.GetTable<InventoryPool>().
					Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId).
					ToList().AsOrderedList().
					FirstOrDefault(p => !p.IsClosed);

				}
				return first;
            }
            // With no type and no cost, the first open non-zero pool in AsOrderedList order is
            // returned, or null when there is none.
            return unitOfWork.GetTable<InventoryPool>().
                Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId).
                ToList().AsOrderedList().
                FirstOrDefault(p => !p.IsClosed);
        }

        /// <summary>
        /// Shared by the Normal and Negative wrappers and by GetFirstOpenPool when a type is given.
        /// It follows the same exact-cost-then-any-cost fallback, limited to one pool type, and
        /// returns null when no open pool qualifies.
        /// </summary>
        private ISAPIInventoryPool GetFirstOpenPoolByType(IUnitOfWork unitOfWork, int itemId, int locationId, InventoryPoolType type, decimal? poolCost)
        {
            // The enum is converted once here, so the queries compare the integer Type column with
            // a captured int.
            var poolType = (int)type;
            if (poolCost.HasValue)
            {
           		var first = unitOfWork.GetTable<InventoryPool>().
                	Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId && i.Type == poolType && i.ActualCost == poolCost.Value).
                			ToList().AsOrderedList().
                			FirstOrDefault(p => !p.IsClosed);
				if(first == null)
				{
					return unitOfWork.GetTable<InventoryPool>().
                		Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId && i.Type == poolType).
                				ToList().AsOrderedList().
                				FirstOrDefault(p => !p.IsClosed);
				}
				return first;
            }
            return unitOfWork.GetTable<InventoryPool>().
                Where(i => i.Quantity != 0.0 && i.ItemId == itemId && i.LocationId == locationId && i.Type == poolType).
                			ToList().AsOrderedList().
                			FirstOrDefault(p => !p.IsClosed);
        }

        /// <summary>
        /// Sums open pool quantities per item across all locations and types, and is true if any
        /// item's total is below zero. For example, pools of 5 and -7 total -2, which gives true,
        /// while 5 and -3 total 2, which gives false even though a Negative-looking quantity
        /// exists.
        /// </summary>
        public bool HasNegativeInventory(IUnitOfWork uow)
        {
            var poolByItemIdSumQuery = uow.GetTable<InventoryPool>().
                                           Where(pool => pool.IsClosed == false).
                                           GroupBy(pool => new
                                               {
                                                   // This is a odd anonymous type to have to create (just for the grouping), but we need to have the `Quantity` field
                                                   // non-null (as we check after the `Select` that the value < 0 - EF returns 0 for non-nullable field in `Select`)
                                                   ItemId = pool.ItemId
                                               }).
                                           Select(g => new { g.Key.ItemId, SumQty = g.Sum(p => p.Quantity) }).
                                           Any(l => l.SumQty < 0);

            return poolByItemIdSumQuery;
        }
    }
}
