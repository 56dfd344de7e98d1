namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIInventoryAdjustmentEvent
    /// </summary>
    public interface IInventoryAdjustmentEventFactory : IAggregateFactory<ISAPIInventoryAdjustmentEvent>
    {
        /// <summary>
        /// Gets a new ISAPIInventoryAdjustmentEventLine instance.
        /// </summary>
        ISAPIInventoryAdjustmentEventLine GetNewInventoryAdjustmentEventLine();
    }
}
