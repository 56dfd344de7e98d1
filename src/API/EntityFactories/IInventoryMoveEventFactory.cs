namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.Lines;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIInventoryMoveEvent
    /// </summary>
    public interface IInventoryMoveEventFactory : IAggregateFactory<ISAPIInventoryMoveEvent>
    {
		/// <summary>
		/// Gets a new IInventoryMoveEventLine instance
		/// </summary>
		/// <returns>A new IInventoryMoveEventLine instance</returns>
        IInventoryMoveEventLine GetNewInventoryMoveEventLine();
    }
}
