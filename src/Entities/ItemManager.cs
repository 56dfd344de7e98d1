/*
 * Loads one item by id with raw SQL through Dapper on the unit of work's connection, and asks the
 * context's cache for a copy that matches the row's change counter before building anything. On a
 * cache miss it builds the item from that row and injects inventoried, sold, purchased and history
 * data read by further queries on the same connection. It then attaches the item and its children
 * to the tracking context, raises the loaded notification and inserts the item into the cache. The
 * first query has to run before the cache lookup, because the change counter it returns is the key
 * the lookup checks against.
 */
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Item Manager base class.
    /// </summary>
    public class ItemManager : BusinessObjectManager<ISAPIItem, Item>, IItemManager
    {
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public ItemManager(IUnitOfWork dc)
            : base(dc)
        {
            
        }

        /// <see cref="IItemManager.GetItemById"/>
        public override ISAPIItem GetItemById(int id)
        {
          {

                var connection = (UnitOfWork as IDataContext).Connection;

                var sql = SqlQueries.Init(connection);

                // Reads the item row; when it is null there is no item with this id, and the
                // method returns null without touching the cache.
                var checkForValidResults = connection.Query(sql.Item_Select, new { ID = id }).FirstOrDefault();

                if (checkForValidResults is null)
                {
                    return null;
                }

                // The change counter arrives as a byte array and is turned into a ulong, so the
                // cache can compare it with the counter of a stored copy.
                var changeControlInDatabase = ((byte[])checkForValidResults.ChangeCtr).ToUlong();


                Item result = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<Item>(id, changeControlInDatabase); ;

                if (result != null){ 
                
                    return result;
                }



                // From here on the cache had no matching copy, so a new item is built from the row
                // that was already read.
                result = Item.CreateFromDynamic(checkForValidResults);

                var inventoriedItemChecker = connection.Query(sql.InventoriedItem_Select, new { ID = id }).FirstOrDefault();

                // Stays null when there is no inventoried row, or when the context already tracks
                // an auto-build for it.
                dynamic? inventoriedItemAutoBuild = null;

                if (inventoriedItemChecker != null)
                {

                    var inventoriedItemRecordID = ((int)(inventoriedItemChecker).RecordID);


                    // An auto-build the context already tracks joins the inventoried item through
                    // fix-up when it is attached, so no copy of it is read beside it.
                    if (!((DbContext)UnitOfWork).Set<ItemAutoBuild>().Local.Any(b => b.BuiltInventoriedItemId == inventoriedItemRecordID))
                    {
                        inventoriedItemAutoBuild = connection.Query(sql.ItemAutoBuild_Select, new { InventoriedItemRecordID = inventoriedItemRecordID }).ToList();
                    }
                }


                // Runs even when inventoriedItemChecker is null, in which case the null row goes
                // to InventoriedItem.CreateFromDynamic.
                result.InjectInventoriedItem(InventoriedItem.CreateFromDynamic(inventoriedItemChecker, result, inventoriedItemAutoBuild));
               

               result.InjectSoldItem(SoldItem.CreateFromDynamic(connection.Query(sql.SoldItem_Select, new { ID = id }).ToList(), result));

                var dynamicPurchasedItem = connection.Query(sql.PurchasedItem_Select, new { ID = id }).FirstOrDefault();

                result.InjectPurchasedItem(PurchasedItem.CreateFromDynamic(dynamicPurchasedItem, result));



                result.InjectHistoryItemLines(connection.Query(sql.ItemHistoryLine_Select, new { ID = id }));

               
                // Attaching waits until every injection is done, so that the child collections
                // walked below are already filled.
                TryAttachToContext(result);


                // Copied to a list once, so that it can be counted and indexed below.
                var listOfInventoriedItemresults = result.InventoriedItem.ToList();

                foreach (var value in listOfInventoriedItemresults)
                {
                    TryAttachToContext(value);
                }

                foreach (var soldItemValue in result.SoldItem)
                {
                    TryAttachToContext(soldItemValue);
                }

                foreach (var purchasedItemValue in result.PurchasedItem)
                {
                    TryAttachToContext(purchasedItemValue);

                }


                // Only the first inventoried item's auto-builds and auto-build lines are attached.
                if (listOfInventoriedItemresults.Count > 0)
                {
                    if (listOfInventoriedItemresults[0].ItemAutoBuild != null)
                    {

                        foreach (var value in listOfInventoriedItemresults[0].ItemAutoBuild)
                        {
                            TryAttachToContext(value);
                        }
                    }

                    if (listOfInventoriedItemresults[0].ItemAutoBuildLine != null)
                    {

                        foreach (var value in listOfInventoriedItemresults[0].ItemAutoBuildLine)
                        {
                            TryAttachToContext(value);
                        }
                    }
                }

                var inventoryCustomListValue = result.InventoryCustomListValue.Count;
                var itemCustomFieldValue = result.ItemCustomFieldValue.Count;

                foreach (var value in result.ItemCustomFieldValue)
                {
                    // Points each custom field value back at this item instance.
                    value.Item = result;
                }

                // Raised only after everything is attached and before the item goes into the
                // cache.
                result.InvokeOnLoaded();

                ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(result);



                return result;
            }   
        }


    }
}
