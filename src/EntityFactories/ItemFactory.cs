/*
 * Creates items and the entities attached to them: the sold, purchased and inventoried parts,
 * price matrix lines, custom field and custom list values, images, auto-build definitions and
 * lines, and history lines. The static constructor maps ten item-related interfaces to their
 * concrete classes for the generic base. The GetNew methods construct concrete instances directly
 * rather than going through the base factory.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ItemFactory : AggregateFactory<ISAPIItem, Entities.Item>, IItemFactory
    {
        public ItemFactory(IProductProfile profile)
            : base(profile)
        {
        }

        static ItemFactory()
        {
            // These registrations run once per process, before the factory is first used, and
            // cover the item together with its child and detail types.
            RegisterType(typeof(IItem), typeof(Entities.Item));
            RegisterType(typeof(ISoldItem), typeof(Entities.SoldItem));
            RegisterType(typeof(IPurchasedItem), typeof(Entities.PurchasedItem));
            RegisterType(typeof(IInventoriedItem), typeof(Entities.InventoriedItem));
            RegisterType(typeof(ISoldItemPriceMatrixLine), typeof(Entities.SoldItemPriceMatrixLine));
            RegisterType(typeof(IItemCustomFieldValue), typeof(Entities.ItemCustomFieldValue));
            RegisterType(typeof(IItemImage), typeof(Entities.ItemImage));

            RegisterType(typeof(IItemAutoBuild), typeof(Entities.ItemAutoBuild));
            RegisterType(typeof(IItemAutoBuildLine), typeof(Entities.ItemAutoBuildLine));
            RegisterType(typeof(IItemHistoryLine), typeof(Entities.ItemHistoryLine));
        }

        public IPurchasedItem GetNewPurchasedItem()
        {
            return new Entities.PurchasedItem();
        }

        public ISoldItem GetNewSoldItem()
        {
            return new Entities.SoldItem();
        }

        /// <summary>
        /// It takes no sold item, so the returned line is not linked to any sold item here.
        /// </summary>
        public ISoldItemPriceMatrixLine GetNewSoldItemPriceMatrixLineForSoldItem()
        {
            return new Entities.SoldItemPriceMatrixLine();
        }

        public IInventoriedItem GetNewInventoriedItem()
        {
            return new Entities.InventoriedItem();
        }

        /// <summary>
        /// The inventory custom list value type has no registration in the static constructor; this
        /// method is the only place here that creates it.
        /// </summary>
        public IInventoryCustomListValue GetNewInventoryCustomListValue()
        {
            return new Entities.InventoryCustomListValue();
        }

        public IItemCustomFieldValue GetNewItemCustomFieldValue()
        {
            return new Entities.ItemCustomFieldValue();
        }

        /// <summary>
        /// The owning item's id goes into the image's constructor, so it must be known before the
        /// image is created.
        /// </summary>
        public ISAPIItemImage GetNewItemImage(int itemId)
        {
            return new Entities.ItemImage(itemId);
        }

        public IItemAutoBuild GetNewAutoBuild()
        {
            return new Entities.ItemAutoBuild();
        }

        public IItemAutoBuildLine GetNewAutoBuildLine()
        {
            return new Entities.ItemAutoBuildLine();
        }

        public ISAPIItemHistoryLine GetNewItemHistoryLine()
        {
            return new Entities.ItemHistoryLine();
        }
    }
}
