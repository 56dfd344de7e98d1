namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	/// 	Repository for Item
	/// </summary>
	public interface IItemRepository : IRepository<ISAPIItem>
	{
		#region GetNew..

		/// <summary>
		/// Get's an instance of a New IPurchasedItem
		/// </summary>
		/// <returns> a new IPurchasedItem </returns>
		IPurchasedItem GetNewPurchasedItem();

		/// <summary>
		/// Get's an instance of a New ISoldItem
		/// </summary>
		/// <returns> a new ISoldItem </returns>
		ISoldItem GetNewSoldItem();

		/// <summary>
		/// Get's an instance of a New IInventoriedItem
		/// </summary>
		/// <returns> a new IInventoriedItem </returns>
		IInventoriedItem GetNewInventoriedItem();

		/// <summary>
		/// Get's an instance of a New ISoldItemPriceMatrixLine
		/// </summary>
		/// <returns> a new ISoldItemPriceMatrixLine </returns>
		ISoldItemPriceMatrixLine GetNewSoldItemPriceMatrixLineForSoldItem();

		/// <summary>
		/// Get's an instance of a New IInventoryCustomListValue
		/// </summary>
		/// <returns> a new IInventoryCustomListValue </returns>
		IInventoryCustomListValue GetNewInventoryCustomListValue();

		/// <summary>
		/// Get's an instance of a New IItemCustomFieldValue
		/// </summary>
		/// <returns> a new IItemCustomFieldValue </returns>
		IItemCustomFieldValue GetNewItemCustomFieldValue();

		#endregion

		#region Basic Entity Objects

		/// <summary>
		/// Returns the itemNumber based on the specified itemId
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="itemId"> item id </param>
		/// <returns> item number </returns>
		string GetItemNumberByItemId(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Returns the itemId based on the specified itemNumber
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="itemNumber"> item number </param>
		/// <returns> item id </returns>
		int GetItemIdByItemNumber(IUnitOfWork uow, string itemNumber);

		/// <summary>
		/// Returns the items matching the item numbers in the specified query
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="query"> Query </param>
		/// <returns> items </returns>
		IEnumerable<ISAPIItem> GetItemByItemNumbers(IUnitOfWork uow, IExecutableQuery<ISAPIItem> query);

		#endregion

		/// <summary>
		/// Are the any items that are inventoried
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="itemIds">An array of ids.</param>
		/// <returns> true if item is inventoried</returns>
		bool AreAnyInventoriedItem(IUnitOfWork uow, int[] itemIds);

		/// <summary>
		/// Is item exist is inventoried item
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="itemId"> item id </param>
		/// <returns> true if item is inventoried</returns>
		bool IsItemExistIsInventoriedItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Calculates the number of items per buying.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns> a double </returns>
		double GetNumberItemsPerBuyingUnit(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the number items per buying unit.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemIds">The item ids.</param>
		/// <returns>Dictionary with item id as key </returns>
		IDictionary<int, double> GetNumberItemsPerBuyingUnit(IUnitOfWork uow, IEnumerable<int> itemIds);

		/// <summary>
		/// Calculates the number of items per selling.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns> a double </returns>
		double GetNumberItemsPerSellingUnit(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the last cost for item.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		decimal GetLastCostForItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the standard cost for item.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		decimal GetStandardCostForItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the last or standard cost for item.
		/// Last cost used
		/// if 0 then will use the standard cost
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		decimal GetLastOrStandardCostForItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the On Hand average Cost for the selected item.  QTY on hand value based on Purchases and Adjustments divided by the On Hand QTY for Purchases and Adjustments
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The Item Id.</param>
		/// <returns>The average cost.</returns>
		decimal GetOnHandAverageCostForPurchasesAndAdjustments(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the Quantity On Hand for the selected Item based on Purchases and Adjustments
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The Item Id.</param>
		/// <param name="getOriginalValue"> Indicates whether get the value from the original enity.</param>
		/// <returns>The Quantity On Hand.</returns>
		double GetOnHandQuantityForPurchasesAndAdjustments(IUnitOfWork uow, int itemId, bool getOriginalValue = false);

		/// <summary>
		/// Gets the Current Value On Hand for the selected Item based on Purchases and Adjustments
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The Item Id.</param>
		/// <param name="getOriginalValue"> Indicates whether get the value from the original enity.</param>
		/// <returns>The Current Value.</returns>
		decimal GetCurrentValueOnHandForPurchasesAndAdjustments(IUnitOfWork uow, int itemId, bool getOriginalValue = false);

		/// <summary>
		/// Gets the item by inventoried id.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="inventoriedItemId">The inventoried item id.</param>
		/// <returns>An Item.</returns>
		IInventoriedItem GetItemByInventoriedId(IUnitOfWork uow, int inventoriedItemId);

		/// <summary>
		/// Determines whether [has inventory adjustment event line by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory adjustment event line by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryAdjustmentEventLineByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has inventory adjustment event line template by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory adjustment event line template by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryAdjustmentEventLineTemplateByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has build item event line by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has build item event line by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasBuildItemEventLineByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has build item event line template by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has build item event line template by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasBuildItemEventLineTemplateByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has receive item event line by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has receive item event line by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasReceiveItemEventLineByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has receive item event line template by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has receive item event line template by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasReceiveItemEventLineTemplateByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has auto build line for inventoried item] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="inventoriedItemId">The inventoried item id.</param>
		/// <returns>
		///   <c>true</c> if [has auto build line for inventoried item] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool HasAutoBuildLineForInventoriedItem(IUnitOfWork uow, int inventoriedItemId);

		/// <summary>
		/// Determines whether [has sale transactions by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has sale transactions by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasSaleTransactionsByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has purchase transactions by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has purchase transactions by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasPurchaseTransactionsByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has inventory pool by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory pool by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryPoolByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has inventory transaction by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has inventory transaction by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasInventoryTransactionByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has item activity by item] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>
		///   <c>true</c> if [has item activity by item] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasItemActivityByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Determines whether [has item by account ids] [the specified item].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		/// <returns>
		///   <c>true</c> if [has item by account ids] [the specified item]; otherwise, <c>false</c>.
		/// </returns>
		bool HasItemByAccountId(IUnitOfWork uow, int accountId);

		#region Basic Image Methods

		/// <summary>
		/// Gets the new item image.
		/// </summary>
		/// <param name="itemId">
		/// The item id.
		/// </param>
		/// <returns>
		/// an Item Image entity
		/// </returns>
		ISAPIItemImage GetNewItemImage(int itemId);

		/// <summary>
		/// Gets the item image.
		/// </summary>
		/// <param name="uow">
		/// The unit of work.
		/// </param>
		/// <param name="itemId">
		/// The item id.
		/// </param>
		/// <returns>
		/// an Item Image entity
		/// </returns>
		ISAPIItemImage GetItemImage(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Sets the item image.
		/// </summary>
		/// <param name="uow">
		/// The unit of work.
		/// </param>
		/// <param name="image">
		/// The item image.
		/// </param>
		void SetItemImage(IUnitOfWork uow, ISAPIItemImage image);

		/// <summary>
		/// Removes the item image.
		/// </summary>
		/// <param name="uow">
		/// The unit of work.
		/// </param>
		/// <param name="itemId">
		/// The item id.
		/// </param>
		void RemoveItemImage(IUnitOfWork uow, int itemId);

		#endregion

		#region Basic Auto Build Methods

		/// <summary>
		/// Gets a new ItemAutoBuild
		/// </summary>
		/// <returns> a new IItemAutoBuild </returns>
		IItemAutoBuild GetNewItemAutoBuild();

		/// <summary>
		/// Gets the item auto build.
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="inventoriedItemId">
		/// The inventory Item Id
		/// </param>
		/// <returns>The Item Auto Build</returns>
		ISAPIItemAutoBuild GetItemAutoBuild(IUnitOfWork uow, int inventoriedItemId);

		/// <summary>
		/// Sets the item auto build.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="itemAutoBuild">The inventory Item Auto Build.</param>
		void SetItemAutoBuild(IUnitOfWork uow, ISAPIItemAutoBuild itemAutoBuild);

		/// <summary>
		/// Removes the item auto build.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="inventoriedItemId">The Item Id.</param>
		void RemoveItemAutoBuild(IUnitOfWork uow, int inventoriedItemId);

		#region AutoBuildLine

		/// <summary>
		/// Gets a new ItemAutoBuildLine
		/// </summary>
		/// <returns> a new IItemAutoBuildLine </returns>
		IItemAutoBuildLine GetNewItemAutoBuildLine();

		/// <summary>
		/// Gets the item auto build line.
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="autoBuildId">The Auto Build Id.</param>
		/// <param name="autoBuildLineId">The Auto Build Line Id.</param>
		/// <returns>Returns an Auto Build line</returns>
		ISAPIItemAutoBuildLine GetItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, int autoBuildLineId);

		/// <summary>
		/// Sets the item auto build line.
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="autoBuildId">The Auto Build Id.</param>
		/// <param name="itemAutoBuildLine">The Item Auto Build Line.</param>
		void SetItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, ISAPIItemAutoBuildLine itemAutoBuildLine);

		/// <summary>
		/// Removes the item auto build line.
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="autoBuildId">The Auto Build Id.</param>
		/// <param name="autoBuildLineId">The Auto Build Line Id.</param>
		void RemoveItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, int autoBuildLineId);

		#endregion

		#endregion

		#region Basic History Line Methods

		/// <summary>
		/// Gets a new ItemHistoryLine
		/// </summary>
		/// <returns> a new ISAPIItemHistoryLine </returns>
		ISAPIItemHistoryLine GetNewItemHistoryLine();

		/// <summary>
		/// Gets the item history line by item.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns> a list of IItemHistoryLine </returns>
		IEnumerable<IItemHistoryLine> GetItemHistoryLineByItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the item history lines by year period.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemid">The itemid.</param>
		/// <param name="year">The year.</param>
		/// <param name="historyPeriod">The history period.</param>
		/// <returns> a list of IItemHistoryLine </returns>
		IEnumerable<IItemHistoryLine> GetItemHistoryLinesByYearPeriod(IUnitOfWork uow, int itemid, int year, int historyPeriod);

		#endregion

		/// <summary>
		/// Get Inventoried Item Related To Location
		/// </summary>
		/// <param name="uow">Unit of work</param>
		/// <param name="locationId">
		/// Location Id
		/// </param>
		/// <returns>the list of matching items</returns>
		IEnumerable<ISAPIItem> GetInventoriedItemByLocation(IUnitOfWork uow, int locationId);

		/// <summary>
		/// Gets the items that use the specified account.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		/// <returns>the list of matching items</returns>
		IEnumerable<ISAPIItem> GetItemByAccountId(IUnitOfWork uow, int accountId);

		/// <summary>
		/// Determine whether a primary supplier reorder is attached to the item.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="cardId">The card id.</param>
		/// <returns>true: have primary supplier reorders; false: otherwise;</returns>
		bool HasPrimarySupplierReorder(IUnitOfWork uow, int cardId);

		/// <summary>
		/// Gets the purchased item by id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="purchasedItemId">The purchased item id.</param>
		/// <returns>The Purchased Item</returns>
		ISAPIPurchasedItem GetPurchasedItemById(IUnitOfWork uow, int purchasedItemId);

		/// <summary>
		/// Gets the sold item by id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="soldItemId">The sold item id.</param>
		/// <returns>The Sold Item</returns>
		ISAPISoldItem GetSoldItemById(IUnitOfWork uow, int soldItemId);

		/// <summary>
		/// Calculates the items beginning balance based on the specified period
		/// </summary>
		/// <param name="uow">unit of work</param>
		/// <param name="itemId">Item Id</param>
		/// <param name="asAtDate">Date as at</param>
		/// <param name="fromYear">From Year Id</param>
		/// <param name="fromPeriod">From Period Id</param>
		/// <returns>Item Beginning Balance</returns>
		decimal GetItemBeginningBalance(IUnitOfWork uow, int itemId, DateTime asAtDate, int fromYear, int fromPeriod);

		/// <summary>
		/// Gets only Inventoried Item Id
		/// </summary>
		/// <param name="uow">The UOW.</param>
		/// <param name="itemIds">
		/// The Id Collection
		/// </param>
		/// <returns>
		/// list of item id that are inventoried item
		/// </returns>
		IEnumerable<int> GetOnlyInventoriedItemIds(IUnitOfWork uow, IEnumerable<int> itemIds);

		/// <summary>
		/// Determines whether the item is purchased.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="itemId">The item id.</param>
		/// <returns>The result.</returns>
		bool IsItemPurchased(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets items by ids with details
		/// </summary>
		/// <param name="uow">UOW</param>
		/// <param name="itemIds">item ids</param>
		/// <returns>list of item</returns>
		IEnumerable<ISAPIItem> GetMultipleItemsWithDetailsByIds(IUnitOfWork uow, IEnumerable<int> itemIds);

		/// <summary>
		/// determine if the item is sold item.
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <param name="itemId">item id</param>
		/// <returns>true if the item is sold item</returns>
		bool IsSoldItem(IUnitOfWork uow, int itemId);

		/// <summary>
		/// Gets the item id number of selling units dictionary.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <returns> the item id-number of selling units dictionary.</returns>
		Dictionary<int, double> GetSoldItemWithNumberItemsPerSellingUnit(IUnitOfWork uow);
	}
}
