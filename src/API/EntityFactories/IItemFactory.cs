namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIItem
    /// </summary>
    public interface IItemFactory : IAggregateFactory<ISAPIItem>
    {
        /// <summary>
        /// Gets a new IPurchasedItem instance
        /// </summary>
        /// <returns>A new IPurchasedItem instance</returns>
        IPurchasedItem GetNewPurchasedItem();

        /// <summary>
        /// Gets a new ISoldItem instance
        /// </summary>
        /// <returns>A new ISoldItem instance</returns>
        ISoldItem GetNewSoldItem();

        /// <summary>
        /// Gets a new IInventoriedItem instance
        /// </summary>
        /// <returns>A new IInventoriedItem instance</returns>
        IInventoriedItem GetNewInventoriedItem();

		/// <summary>
		/// Convenience property to create the item with a SOLD-Item price
		/// matrix line configuration.
		/// </summary>
		/// <returns>A new Price matrix configuration.</returns>
		ISoldItemPriceMatrixLine GetNewSoldItemPriceMatrixLineForSoldItem();

        /// <summary>
        /// Gets a new IInventoryCustomListValue instance
        /// </summary>
        /// <returns>A new IInventoryCustomListValue instance</returns>
        IInventoryCustomListValue GetNewInventoryCustomListValue();

        /// <summary>
        /// Gets a new IItemCustomFieldValue instance
        /// </summary>
        /// <returns>A new IItemCustomFieldValue instance</returns>
        IItemCustomFieldValue GetNewItemCustomFieldValue();

        /// <summary>
        /// Gets a new ISAPIItemImage instance
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <returns>A new ISAPIItemImage instance</returns>
        ISAPIItemImage GetNewItemImage(int itemId);

        /// <summary>
        /// Gets a new IItemAutoBuild instance
        /// </summary>
        /// <returns>A new IItemAutoBuild instance</returns>
        IItemAutoBuild GetNewAutoBuild();

        /// <summary>
        /// Gets a new IItemAutoBuildLine instance
        /// </summary>
        /// <returns>A new IItemAutoBuildLine instance</returns>
        IItemAutoBuildLine GetNewAutoBuildLine();

        /// <summary>
        /// Gets a new ISAPIItemHistoryLine instance.
        /// </summary>
        ISAPIItemHistoryLine GetNewItemHistoryLine();
    }
}
