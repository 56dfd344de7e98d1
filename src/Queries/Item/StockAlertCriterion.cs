using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Item;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Item
{   
    /// <summary>
    /// Item Stock Alert Criterion.  
    ///
    /// This criterion is used to filter stock Items based on their InventoryLevel falling below the minimum level required for maintaining
    /// Inventory. This menas that the Balance Quantity for an Item is less than its Minimum Level.
    /// </summary>
    /// <remarks>
    /// The <see cref="Item"/> table contains an <see cref="InventoriedItem"/> and <see cref="InventoryPool"/> table.
    /// The <see cref="InventoriedItem"/> contains information regarding the minimum level at which a <see cref="Item"/> will need to be reordered from
    /// its supplier.  The <see cref="Item"/> abd <see cref="InventoriedItem"/> are not a one to one relationship but one to many.
    /// The <see cref="InventoryPool"/> table contains information about the quantity of an <see cref="Item"/> that is left in stock.  The criterion
    /// performs a calculation to determine a <see cref="Item"/> balance.
    ///
    /// The criterion filters stock <see cref="Item"/>s by performing an EXISTS query on the related <see cref="InventoriedItem"/>s. 
    /// It will ensure that the <see cref="InventoriedItem.MinimumLevelForReinventoryAlert"/> for each of the related <see cref="Item"/> entity's <see cref="InventoriedItem"/>s 
    /// is greater than the balance quantity.   
    /// </remarks>
    public class StockAlertCriterion : InvocationCriterion<Entities.Item>, IItemCriterion
    {
      
        public StockAlertCriterion()
        {
            // A card is matched when its stock balance is below a positive minimum. With no
            // InventoryPool rows the balance counts as zero, so any minimum above 0 triggers the
            // alert. Otherwise pool quantities are summed per ItemId: a minimum of 10 against rows
            // of 3 and 4 (balance 7) matches. The && groups bind before the ||.
            _expression = i => !i.InventoryPool.Any() &&
                               i.InventoriedItem.Any(ii => ii.MinimumLevelForReinventoryAlert > 0) ||
                               i.InventoryPool.Any() &&
                               i.InventoriedItem.Any(ii => i.InventoryPool.GroupBy(w => w.ItemId).Where(w => ii.MinimumLevelForReinventoryAlert > w.Sum(ip => ip.Quantity)).Any());
        }
    }
}
