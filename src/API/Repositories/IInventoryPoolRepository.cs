/*
 * Declares the repository over inventory pools. Its members report quantity on hand and current
 * value by item, by location, or both. They find the first open, average-cost or negative pool for
 * an item, location and optional cost, and expose IQueryable pool sets by pool type or by business
 * event id. Quantities are returned as double and values as decimal.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Linq;
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IInventoryPoolRepository : IRepository<ISAPIInventoryPool>, IRepositoryBase
	{
		double GetQuantityOnHandByItemAndLocation(IUnitOfWork uow, int itemId, int locationId);

		double GetQuantityOnHandForPurchasesAndAdjustmentsByLocation(IUnitOfWork uow, int itemId, int locationId);

		int GetLocationIdByInventoryPoolId(IUnitOfWork uow, int invPoolId);
        
        bool HasOpenInventoryPool(IUnitOfWork uow, InventoryPoolType inventoryPoolType);

		decimal GetCurrentValueByItemId(IUnitOfWork uow, int itemId);

		double GetQuantityOnHandByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Returns one flag per item in a dictionary keyed by item id, covering many items in a
		/// single call.
		/// </summary>
		IDictionary<int, bool> CheckIsAnyNegPoolToOffset(IUnitOfWork uow, IEnumerable<int> itemIds, bool onlyWithNegPool);

		/// <summary>
		/// Batch lookup returning a CountAndValue per item id, keyed by that id.
		/// </summary>
		IDictionary<int, CountAndValue> GetCurrentCountAndValueByItemIds(IUnitOfWork uow, IEnumerable<int> itemIds);
		IEnumerable<IInventoryPool> GetOpenNormalPool(IUnitOfWork uow);

		IEnumerable<IInventoryPool> GetOpenNegativePool(IUnitOfWork uow);

        /// <summary>
        /// poolCost is nullable in all three first-pool finders, and GetFirstOpenPool also takes a
        /// nullable InventoryPoolType, so callers may pass null for either.
        /// </summary>
        ISAPIInventoryPool GetFirstAverageCostPool(IUnitOfWork unitOfWork, int itemId, int locationId, decimal? poolCost);

        ISAPIInventoryPool GetFirstNegativePool(IUnitOfWork unitOfWork, int itemId, int locationId, decimal? poolCost);

        ISAPIInventoryPool GetFirstOpenPool(IUnitOfWork unitOfWork, int itemId, int locationId, InventoryPoolType? type, decimal? poolCost);

        double GetNormalAndNegativePoolQuantityOnHandByItem(IUnitOfWork uow, int itemId);

        decimal GetCurrentValueFromNormalAndNegativePoolByItem(IUnitOfWork uow, int itemId);

        /// <summary>
        /// These return IQueryable rather than a list, so further LINQ filters a caller adds are
        /// composed into the query before it runs.
        /// </summary>
        IQueryable<ISAPIInventoryPool> GetInventoryPoolsByType(IUnitOfWork unitOfWork, InventoryPoolType? type);

        IQueryable<ISAPIInventoryPool> GetInventoryPoolsByInventoryTransactionBusinessEventId(IUnitOfWork unitOfWork, int businessEventId);

        bool HasNegativeInventory(IUnitOfWork unitOfWork);
    }
}
