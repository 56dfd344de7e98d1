using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ItemRepository : Repository<ISAPIItem>, IItemRepository, ICombineAccounts, ICombineCards, ICombineTaxCodes
    {
        private readonly IItemFactory _itemFactory;

        internal ItemRepository(IProductProfile profile) : base(profile)
        {
            _itemFactory = (IItemFactory)GetFactory();
        }

        public bool AreAnyInventoriedItem(IUnitOfWork uow, int[] itemIds)
        {            
            // True when any of the given item ids has an inventoried record; an empty array gives
            // false.
            return uow.GetTable<InventoriedItem>().Any(i => itemIds.Contains(i.ItemId));
        }

        public IPurchasedItem GetNewPurchasedItem()
        {
           return _itemFactory.GetNewPurchasedItem();
        }

        public ISoldItem GetNewSoldItem()
        {
            return _itemFactory.GetNewSoldItem();
        }

        public IInventoriedItem GetNewInventoriedItem()
        {
            return _itemFactory.GetNewInventoriedItem();
        }

        public ISoldItemPriceMatrixLine GetNewSoldItemPriceMatrixLineForSoldItem()
        {
            return _itemFactory.GetNewSoldItemPriceMatrixLineForSoldItem();
        }

        public  IInventoryCustomListValue GetNewInventoryCustomListValue()
        {
             return _itemFactory.GetNewInventoryCustomListValue();
        }

        public IItemCustomFieldValue GetNewItemCustomFieldValue()
        {
            return _itemFactory.GetNewItemCustomFieldValue();
        }

        public IInventoriedItem GetItemByInventoriedId(IUnitOfWork uow, int inventoriedItemId)
        {
            return uow.GetTable<InventoriedItem>().Where(i => i.RecordID == inventoriedItemId).FirstOrDefault();
        }

        public ISAPIItemImage GetNewItemImage(int itemId)
        {
             return _itemFactory.GetNewItemImage(itemId);
        }

        public IItemAutoBuild GetNewItemAutoBuild()
        {
            return _itemFactory.GetNewAutoBuild();
        }

        public IItemAutoBuildLine GetNewItemAutoBuildLine()
        {
            return _itemFactory.GetNewAutoBuildLine();
        }

        public ISAPIItemHistoryLine GetNewItemHistoryLine()
        {
            return _itemFactory.GetNewItemHistoryLine();
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        public IEnumerable<ISAPIItem> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIItem> query)
        {            
            return query.DoQuery(ds.GetTable<Item>());
        }

        /// <summary>
        /// Gets the item by item numbers.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns></returns>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1306:FieldNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
        public IEnumerable<ISAPIItem> GetItemByItemNumbers(IUnitOfWork ds, IExecutableQuery<ISAPIItem> query)
        {   
            // The purchased, inventoried and sold parts are loaded together with the item so the
            // query results carry all three.
            return query.DoQuery(ds.GetTable<Item>(true).Include(i => i.PurchasedItem).Include(i => i.InventoriedItem).Include(i => i.SoldItem));
        }

        /// <summary>
        /// Determines whether [has inventory adjustment event line by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has inventory adjustment event line by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasInventoryAdjustmentEventLineByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLine>().OfType<InventoryAdjustmentEventLine>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has inventory adjustment event line template by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has inventory adjustment event line template by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasInventoryAdjustmentEventLineTemplateByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLineTemplate>().OfType<InventoryAdjustmentEventLineTemplate>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has build item event line by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has build item event line by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasBuildItemEventLineByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLine>().OfType<BuildItemEventLine>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has build item event line template by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has build item event line template by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasBuildItemEventLineTemplateByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLineTemplate>().OfType<BuildItemEventLineTemplate>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has receive item event line by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has receive item event line by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasReceiveItemEventLineByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLine>().OfType<ReceiveItemEventLine>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has receive item event line template by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has receive item event line template by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasReceiveItemEventLineTemplateByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<BusinessEventLineTemplate>().OfType<ReceiveItemEventLineTemplate>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has auto build line for inventoried item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="inventoriedItemId">The inventoried item id.</param>
        /// <returns>
        ///   <c>true</c> if [has auto build line for inventoried item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasAutoBuildLineForInventoriedItem(IUnitOfWork uow, int inventoriedItemId)
        {
            // Checks only usage as a component inside another item's auto-build, not whether this
            // item is itself built.
            return uow.GetTable<ItemAutoBuildLine>().Any(i => i.ComponentInventoriedItemId == inventoriedItemId);
        }

        /// <summary>
        /// Determines whether [has sale transactions] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has sale transactions] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSaleTransactionsByItem(IUnitOfWork uow, int itemId)
        {
            // True when the item is used on any sale line, sale order or sale quote, whether a
            // real record or a template; the checks stop at the first match.
            return
                uow.GetTable<BusinessEventLine>().OfType<SaleEventItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<BusinessEventLineTemplate>().OfType<SaleEventItemLineTemplate>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<SaleOrderLineBase>().OfType<SaleOrderItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<SaleOrderLineTemplateBase>().OfType<SaleOrderItemLineTemplate>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<SaleQuoteLineBase>().OfType<SaleQuoteItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<SaleQuoteLineTemplateBase>().OfType<SaleQuoteItemLineTemplate>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has purchase transactions] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has purchase transactions] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPurchaseTransactionsByItem(IUnitOfWork uow, int itemId)
        {
            // True when the item is used on any purchase line, purchase order or purchase quote,
            // whether a real record or a template; the checks stop at the first match.
            return
                uow.GetTable<BusinessEventLine>().OfType<PurchaseEventItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<BusinessEventLineTemplate>().OfType<PurchaseEventItemLineTemplate>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<PurchaseOrderLineBase>().OfType<PurchaseOrderItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<PurchaseOrderLineTemplateBase>().OfType<PurchaseOrderItemLineTemplate>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<PurchaseQuoteLineBase>().OfType<PurchaseQuoteItemLine>().Any(i => i.ItemId == itemId) ||
                uow.GetTable<PurchaseQuoteLineTemplateBase>().OfType<PurchaseQuoteItemLineTemplate>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has inventory pool by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has inventory pool by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasInventoryPoolByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<InventoryPool>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has inventory transaction by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has inventory transaction by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasInventoryTransactionByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<InventoryTransaction>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Determines whether [has item activity by item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>
        ///   <c>true</c> if [has item activity by item] [the specified uow]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasItemActivityByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<ItemActivity>().Any(i => i.ItemId == itemId);
        }

        public ISAPIItemImage GetItemImage(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<ItemImage>().Where(i => i.ItemId == itemId).FirstOrDefault();
        }

        public void SetItemImage(IUnitOfWork uow, ISAPIItemImage image)
        {
            // Upsert: inserts the image when the item has none, otherwise copies only the image
            // data onto the existing row. Changes are written when the unit of work is submitted.
            var o = GetItemImage(uow, image.ItemId);

            if (o == null)
            {
                uow.GetTable<ItemImage>().InsertOnSubmit(image);
                return;
            }

            o.ItemImage = image.ItemImage;
        }

        public void RemoveItemImage(IUnitOfWork uow, int itemId)
        {
            var o = GetItemImage(uow, itemId);

            // Removing an image that does not exist does nothing.
            if (o != null)
            {
                uow.GetTable<ItemImage>().DeleteOnSubmit(o);
            }
        }

        public ISAPIItemAutoBuild GetItemAutoBuild(IUnitOfWork uow, int inventoriedItemId)
        {
            return uow.GetTable<ItemAutoBuild>().Where(i => i.BuiltInventoriedItemId == inventoriedItemId).FirstOrDefault();
        }

        public void SetItemAutoBuild(IUnitOfWork uow, ISAPIItemAutoBuild itemAutoBuild)
        {
            // Upsert keyed by the built inventoried item: a new auto-build is inserted, an
            // existing one only gets its quantity built updated.
            ISAPIItemAutoBuild o = GetItemAutoBuild(uow, itemAutoBuild.BuiltInventoriedItemId);

            if (o == null)
            {
                uow.GetTable<ItemAutoBuild>().InsertOnSubmit(itemAutoBuild);
                return;
            }

            o.QuantityBuilt = itemAutoBuild.QuantityBuilt;
        }

        public void RemoveItemAutoBuild(IUnitOfWork uow, int inventoriedItemId)
        {
            ISAPIItemAutoBuild o = GetItemAutoBuild(uow, inventoriedItemId);

            if (o != null)
            {
                uow.GetTable<ItemAutoBuild>().DeleteOnSubmit(o);
            }
        }

        public ISAPIItemAutoBuildLine GetItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, int autoBuildLineId)
        {
            // The line is found by built item id and component inventoried item id together, so
            // one component appears at most once per build for this lookup.
            return uow.GetTable<ItemAutoBuildLine>().Where(i => i.BuiltItemId == autoBuildId && i.ComponentInventoriedItemId == autoBuildLineId).FirstOrDefault();
        }

        public void SetItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, ISAPIItemAutoBuildLine itemAutoBuildLine)
        {
            // Upsert of a component line: inserts when no line exists for this build and
            // component, otherwise updates quantity and component id on the found line.
            ISAPIItemAutoBuildLine o = GetItemAutoBuildLine(uow, autoBuildId, itemAutoBuildLine.ComponentInventoriedItemId);

            if (o == null)
            {
                uow.GetTable<ItemAutoBuildLine>().InsertOnSubmit(itemAutoBuildLine);
                return;
            }

            o.ComponentQuantity = itemAutoBuildLine.ComponentQuantity;
            o.ComponentInventoriedItemId = itemAutoBuildLine.ComponentInventoriedItemId;
        }

        public void RemoveItemAutoBuildLine(IUnitOfWork uow, int autoBuildId, int autoBuildLineId)
        {
            ISAPIItemAutoBuildLine o = GetItemAutoBuildLine(uow, autoBuildId, autoBuildLineId);

            // Removing a line that does not exist does nothing.
            if (o != null)
            {
                uow.GetTable<ItemAutoBuildLine>().DeleteOnSubmit(o);
            }
        }

        /// <summary>
        /// Gets the item history line by item.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns>ItemHistoryLine collection containing item history for a selected itemId</returns>
        public IEnumerable<IItemHistoryLine> GetItemHistoryLineByItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<ItemHistoryLine>().Where(i => i.ItemId == itemId).ToArray();
        }

        /// <summary>
        /// Get Item History Lines By Year Period
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="itemid"></param>
        /// <param name="year"></param>
        /// <param name="historyPeriod"></param>
        /// <returns></returns>
        public IEnumerable<IItemHistoryLine> GetItemHistoryLinesByYearPeriod(IUnitOfWork uow, int itemid, int year, int historyPeriod)
        {
            return uow.GetTable<ItemHistoryLine>().Where(i => i.ItemId == itemid && i.HistoryYear == year && i.HistoryPeriod == historyPeriod).ToArray();
        }

        /// <summary>
        /// Gets the inventoried item by location.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="locationId">The location id.</param>
        /// <returns></returns>
        public IEnumerable<ISAPIItem> GetInventoriedItemByLocation(IUnitOfWork uow, int locationId)
        {
            // Only the first inventoried record of each item is checked; an item matches when its
            // default sell or receive location is the given one.
            return uow.GetTable<Item>().Where(i => i.InventoriedItem.FirstOrDefault().DefaultSellLocationId == locationId || i.InventoriedItem.FirstOrDefault().DefaultReceiveLocationId == locationId).ToArray();
        }

        /// <summary>
        /// Get Item By Account Id
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public IEnumerable<ISAPIItem> GetItemByAccountId(IUnitOfWork uow, int accountId)
        {
            return uow.GetTable<Item>().Where(i => i.ExpenseAccountId == accountId ||
                                                   i.CostOfSalesAccountId == accountId ||
                                                   i.IncomeAccountId == accountId ||
                                                   i.AssetAccountId == accountId)
                                                   .ToArray();
        }

        /// <summary>
        /// Determines whether any item uses the account
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public bool HasItemByAccountId(IUnitOfWork uow, int accountId)
        {
            // True when the account is used as any of the item's expense, cost of sales, income or
            // asset account.
            return uow.GetTable<Item>().Any(i => i.ExpenseAccountId == accountId ||
                                                 i.CostOfSalesAccountId == accountId ||
                                                 i.IncomeAccountId == accountId ||
                                                 i.AssetAccountId == accountId);
        }

        #region Implementation of ICombineAccounts

        /// <summary>
        /// Moves every item account reference from the secondary account to the primary one. Each
        /// of the four columns is updated in its own set-based update, so an item using the
        /// secondary account in several columns has each of them moved.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            unitOfWork.UpdateSet<Item>(
                _x => _x.ExpenseAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<Item, int?>(_x => _x.ExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));

            unitOfWork.UpdateSet<Item>(
                _x => _x.IncomeAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<Item, int?>(_x => _x.IncomeAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));

            unitOfWork.UpdateSet<Item>(
                _x => _x.AssetAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<Item, int?>(_x => _x.AssetAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));

            unitOfWork.UpdateSet<Item>(
                _x => _x.CostOfSalesAccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<Item, int?>(_x => _x.CostOfSalesAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }
        #endregion

        #region Implementation of ICombineCards

        /// <summary>
        /// Moves the supplier on purchased items from the secondary card to the primary one.
        /// </summary>
        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            unitOfWork.UpdateSet<PurchasedItem>(
                _x => _x.SupplierId == cardPair.SecondaryCardId,
                new ColumnAssignment<PurchasedItem, int?>(_x => _x.SupplierId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }
        #endregion

        #region Implementation of ICombineTaxCodes

        /// <summary>
        /// Moves the buy tax code on purchased items and the sell tax code on sold items from the
        /// secondary tax code to the primary one.
        /// </summary>
        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            unitOfWork.UpdateSet<PurchasedItem>(
                x => x.BuyTaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<PurchasedItem, int?>(x => x.BuyTaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));

            unitOfWork.UpdateSet<SoldItem>(
                x => x.SellTaxCodeId == taxCodePair.SecondaryTaxCodeId,
                new ColumnAssignment<SoldItem, int?>(x => x.SellTaxCodeId, taxCodePair.PrimaryTaxCodeId, unitOfWork.Connection));
        }
        #endregion
        public ISAPIPurchasedItem GetPurchasedItemById(IUnitOfWork uow, int purchasedItemId)
        {
            return uow.GetTable<PurchasedItem>().Where(i => i.RecordID == purchasedItemId).FirstOrDefault();
        }

        /// <summary>
        /// Determines whether [has primary supplier reorder] [the specified UOW].
        /// </summary>
        /// <param name="uow">The UOW.</param>
        /// <param name="cardId">The card id.</param>
        /// <returns>
        ///   <c>true</c> if [has primary supplier reorder] [the specified UOW]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPrimarySupplierReorder(IUnitOfWork uow, int cardId)
        {
            // True when the card is the supplier on any purchased item.
            return uow.GetTable<PurchasedItem>().Any(i => i.SupplierId == cardId);
        }

        public ISAPISoldItem GetSoldItemById(IUnitOfWork uow, int soldItemId)
        {
            return uow.GetTable<SoldItem>().Where(i => i.RecordID == soldItemId).FirstOrDefault();
        }

        /// <summary>Gets the item beginning balance.</summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="asAtDate">As at date.</param>
        /// <param name="fromYear">From year.</param>
        /// <param name="fromPeriod">From period.</param>
        /// <returns>The item beginning balance.</returns>
        public decimal GetItemBeginningBalance(IUnitOfWork uow, int itemId, DateTime asAtDate, int fromYear, int fromPeriod)
        {
            decimal beginningBalance = 0.0M;

            // Picks the single latest year at or before fromYear; years after fromYear are
            // ignored, and with no such row the stored balance part stays zero.
            var existingAccountActivity = uow.GetTable<ItemActivity>().Where(ia => ia.ItemId == itemId && ia.YearIndex <= fromYear).OrderByDescending(ia => ia.YearIndex).FirstOrDefault();
            if (existingAccountActivity != null)
            {
                // this ItemActivity may belong to a previous year, so - if selected period is 0
                // the balance is inside fromYear-1, in the last period
                beginningBalance += existingAccountActivity.Balance;
                // When the newest activity row is from an earlier year than fromYear, its whole
                // year is counted, so all 13 period slots are added; otherwise only the periods
                // before fromPeriod in this year are added. Example: fromPeriod 4 in the same year
                // becomes 3, adding Period[0], Period[1] and Period[2].
                fromPeriod = existingAccountActivity.YearIndex < fromYear ? 13 : fromPeriod - 1;

                // take from the existing balance the period to-date-ing
                if (fromPeriod >= 0)
                {
                    for (int periodIndex = 0; periodIndex < fromPeriod; periodIndex++)
                    {
                        // add periods
                        beginningBalance += existingAccountActivity.Period[periodIndex];
                    }
                }
            }

            decimal inlinePeriodsBalance = 0.0M;
            // The in-month part covers transactions from the first day of asAtDate's month up to
            // but not including asAtDate itself.
            DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(asAtDate);
            IQueryable<InventoryTransaction> inlinePeriods = uow.GetTable<InventoryTransaction>().Where(tr => tr.ItemId == itemId && tr.TransactionDate >= fromDate && tr.TransactionDate < asAtDate);
            // Each amount is quantity times unit amount, e.g. 2.5 units at 4.00 gives 10.00. The
            // rows are loaded with ToList before summing, so the sum runs in memory and an empty
            // set gives zero.
            inlinePeriodsBalance = inlinePeriods.Select(tr => new { tr, Amount = Convert.ToDecimal(tr.Quantity) * tr.UnitAmount }).Select(h => h.Amount).ToList().Sum();

            // The result is the stored activity balance plus the movements inside the current
            // month up to asAtDate.
            beginningBalance = beginningBalance + inlinePeriodsBalance;

            return beginningBalance;
        }

        /// <summary>
        /// Gets the name of the item number by item id.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public string GetItemNumberByItemId(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<Item>().Where(i => i.RecordID == itemId).Select(l => l.ItemNumber).FirstOrDefault();
        }

        public int GetItemIdByItemNumber(IUnitOfWork uow, string itemNumber)
        {
            // The true argument to GetTable is passed the same way as in GetItemByItemNumbers; its
            // effect is decided by the unit of work.
            var itemNumberQuery = uow.GetTable<Item>(true).Where(i => i.ItemNumber == itemNumber);

            // The database match may ignore letter case depending on its collation, so the rows
            // are compared again in memory with an exact, case-sensitive Equals. When nothing
            // matches, FirstOrDefault returns 0, not an error.
            return itemNumberQuery.Select(l => new { l.RecordID, l.ItemNumber }).ToList().Where(i => i.ItemNumber.Equals(itemNumber)).Select(l => l.RecordID).FirstOrDefault();
        }

        public bool IsItemExistIsInventoriedItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<InventoriedItem>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Gets only inventoried item id.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemIds">The item ids.</param>
        /// <returns></returns>
        public IEnumerable<int> GetOnlyInventoriedItemIds(IUnitOfWork uow, IEnumerable<int> itemIds)
        {
            // Returns only those ids from the input that have an inventoried record; other ids are
            // dropped.
            return uow.GetTable<InventoriedItem>().Where(i => itemIds.Contains(i.ItemId)).Select(x => x.ItemId).ToList();
        }

        /// <summary>
        /// Gets the last cost for item.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public decimal GetLastCostForItem(IUnitOfWork uow, int itemId)
        {
            var purchasedItem = uow.GetTable<PurchasedItem>().Where(i => i.ItemId == itemId).FirstOrDefault();

            // Returns 0 when the item is not purchased.
            return (purchasedItem == null) ? 0.0m : purchasedItem.LastPurchasedPrice;
        }

        /// <summary>
        /// Gets the cost for item.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public decimal GetStandardCostForItem(IUnitOfWork uow, int itemId)
        {
            var purchasedItem = uow.GetTable<PurchasedItem>().Where(i => i.ItemId == itemId).FirstOrDefault();

            // Returns 0 when the item is not purchased.
            return (purchasedItem == null) ? 0.0m : purchasedItem.StandardCost;
        }

        /// <summary>
        /// Gets the last or standard cost for item.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public decimal GetLastOrStandardCostForItem(IUnitOfWork uow, int itemId)
        {
            // Stays zero when the item has no purchased record.
            var lastOrStandardCost = 0.0m;
            var purchasedItem = uow.GetTable<PurchasedItem>().Where(i => i.ItemId == itemId).FirstOrDefault();

            if (purchasedItem != null)
            {
                // A missing count per buying unit is treated as 1, so the price is used as a
                // per-item cost unchanged. The double value is turned into decimal before
                // dividing.
                decimal numberItemsPerBuyingUnit = purchasedItem.NumberItemsPerBuyingUnit == null ?
                    1 : new decimal((double)purchasedItem.NumberItemsPerBuyingUnit);

                // The last purchased price wins unless it is exactly zero, in which case the
                // standard cost is used.
                lastOrStandardCost = (purchasedItem.LastPurchasedPrice != 0.0m) ? purchasedItem.LastPurchasedPrice : purchasedItem.StandardCost;

                // Converts a price per buying unit into a cost per single item, e.g. 24.00 per box
                // of 12 gives 2.00.
                lastOrStandardCost /= numberItemsPerBuyingUnit;
            }

            return lastOrStandardCost;
        }

        /// <summary>
        /// Gets the on hand average cost for purchases and adjustments.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public decimal GetOnHandAverageCostForPurchasesAndAdjustments(IUnitOfWork uow, int itemId)
        {
            // GetItemById is expected to find the item; if it returns null, reading
            // InventoriedItem throws before the null check below.
            var inventoriedItem = (ISAPIInventoriedItem)GetItemById(uow, itemId).InventoriedItem;
            // A zero quantity returns 0 to avoid dividing by zero; a negative quantity still goes
            // through the division.
            if (inventoriedItem == null || inventoriedItem.QuantityOnHandForPurchasesAndAdjustments == 0)
            {
                return 0.0m;
            }

            // Average cost is value on hand divided by quantity on hand, e.g. 150.00 over 30 units
            // gives 5.00.
            return inventoriedItem.CurrentValueOnHandForPurchasesAndAdjustments / (decimal)inventoriedItem.QuantityOnHandForPurchasesAndAdjustments;
        }

        /// <summary>
        /// To get original quantity on hand for purchases and adjustments for an item 
        /// use getOriginalValue flag ture, to get latest use getOriginalValue flag false
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="itemId"></param>
        /// <param name="getOriginalValue"></param>
        /// <returns></returns>
        public double GetOnHandQuantityForPurchasesAndAdjustments(IUnitOfWork uow, int itemId, bool getOriginalValue = false)
        {
            var inventoriedItem = uow.GetTable<InventoriedItem>().FirstOrDefault(i => i.ItemId == itemId);
            if (inventoriedItem == null)
            {
                return 0;
            }

            // The original value is the one tracked by the DbContext when the entity was loaded,
            // before unsaved changes, read by the column name given here. This cast needs the unit
            // of work to be a DbContext.
            return getOriginalValue ? ((DbContext)uow).Entry(inventoriedItem).OriginalValues.GetValue<double>("QuantityOnHandForPurchases") : inventoriedItem.QuantityOnHandForPurchasesAndAdjustments;
        }

        /// <summary>
        /// To get Original Current value on hand for purchases and adjustments
        /// use getOriginalValue flag ture, to get latest use getOriginalValue flag false
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="itemId"></param>
        /// <param name="getOriginalValue"></param>
        /// <returns></returns>
        public decimal GetCurrentValueOnHandForPurchasesAndAdjustments(IUnitOfWork uow, int itemId, bool getOriginalValue = false)
        {
            var inventoriedItem = uow.GetTable<InventoriedItem>().FirstOrDefault(i => i.ItemId == itemId);
            if (inventoriedItem == null)
            {
                return 0.0M;
            }

            // Same as the quantity method: the original value comes from the change tracker under
            // the column name given, and the latest comes from the entity.
            return getOriginalValue ? ((DbContext)uow).Entry(inventoriedItem).OriginalValues.GetValue<Decimal>("CurrentValueOnHandForPurchases") : inventoriedItem.CurrentValueOnHandForPurchasesAndAdjustments;
        }

        /// <summary>
        /// Gets the number items per buying unit.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public double GetNumberItemsPerBuyingUnit(IUnitOfWork uow, int itemId)
        {
            var purchaseItem = uow.GetTable<PurchasedItem>().Where(i => i.ItemId == itemId).FirstOrDefault();
            // A missing purchased record or a null count both mean one item per buying unit.
            if (purchaseItem == null || purchaseItem.NumberItemsPerBuyingUnit == null)
            {
                return 1;
            }

            return (double)purchaseItem.NumberItemsPerBuyingUnit;
        }

        /// <summary>
        /// Gets the number items per buying unit.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemIds">The item ids.</param>
        /// <returns></returns>
        public IDictionary<int, double> GetNumberItemsPerBuyingUnit(IUnitOfWork uow, IEnumerable<int> itemIds)
        {
            // Items with no purchased record get no entry in the dictionary, so callers must
            // handle missing keys. A null count becomes 1. ToDictionary throws if two purchased
            // rows share the same ItemId.
            return uow.GetTable<PurchasedItem>().Where(item => itemIds.Contains(item.ItemId)).ToDictionary(i => i.ItemId, i => i.NumberItemsPerBuyingUnit.GetValueOrDefault(1));
        }

        /// <summary>
        /// Gets the number items (Base Selling Unit) per selling unit.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public double GetNumberItemsPerSellingUnit(IUnitOfWork uow, int itemId)
        {
            var soldItem = uow.GetTable<SoldItem>().Where(i => i.ItemId == itemId).FirstOrDefault();
            // A missing sold record or a null count both mean one item per selling unit.
            if (soldItem == null || soldItem.NumberItemsPerSellingUnit == null)
            {
                return 1;
            }

            return (double)soldItem.NumberItemsPerSellingUnit;
        }

        /// <summary>
        /// Determines whether [is item purchased] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public bool IsItemPurchased(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<PurchasedItem>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Gets the multiple items with details.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="itemIds">The query.itemIds.</param>
        /// <returns></returns>
        public IEnumerable<ISAPIItem> GetMultipleItemsWithDetailsByIds(IUnitOfWork uow, IEnumerable<int> itemIds)
        {
            // An empty id list returns early with an empty result and runs no query.
            if (!itemIds.Any())
            {
                return Enumerable.Empty<ISAPIItem>();
            }

            // Loads the purchased and inventoried parts together with each item so callers can
            // read them without another query.
            return GetMultipleItemsById(uow, itemIds)
                        .Include(i => i.PurchasedItem)
                        .Include(i => i.InventoriedItem)
                        .ToList();
        }

        /// <summary>
        /// Determines whether [is sold item] [the specified uow].
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public bool IsSoldItem(IUnitOfWork uow, int itemId)
        {
            return uow.GetTable<SoldItem>().Any(i => i.ItemId == itemId);
        }

        /// <summary>
        /// Gets sold item with number items per selling unit.
        /// </summary>
        /// <param name="uow">The uow.</param>
        /// <returns></returns>
        public Dictionary<int, double> GetSoldItemWithNumberItemsPerSellingUnit(IUnitOfWork uow)
        {
            // Only sold items with a count set are included; items without one get no key.
            // Duplicate ItemIds would make ToDictionary throw.
            return uow.GetTable<SoldItem>().Where(i => i.NumberItemsPerSellingUnit != null)
                    .Select(i => new { ItemId = i.ItemId, NumberItemsPerSellingUnit = i.NumberItemsPerSellingUnit.Value })
                    .ToDictionary(i => i.ItemId, i => i.NumberItemsPerSellingUnit);
        }
    }
}
