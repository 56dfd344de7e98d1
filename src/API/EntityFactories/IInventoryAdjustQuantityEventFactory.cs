namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.Lines;
    using Services.API.Entities;
    using Services.API.PayrollAU.Entities;

    /// <summary>
    /// Entity Factory for ISAPIInventoryAdjustQuantityEvent
    /// </summary>
    public interface IInventoryAdjustQuantityEventFactory : IAggregateFactory<ISAPIInventoryAdjustQuantityEvent>
    {
        /// <summary>
		/// Gets a new IInventoryAdjustQuantityEventLine instance
		/// </summary>
		/// <returns>A new IInventoryAdjustQuantityEventLine instance</returns>
        IInventoryAdjustQuantityEventLine GetNewInventoryAdjustQuantityEventLine();
    }
}
