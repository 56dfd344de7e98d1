namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIAction
    /// </summary>
    public interface IActionFactory : IAggregateFactory<ISAPIAction>
    {
		/// <summary>
		/// Get an initialized occurrence of ISAPIAction
		/// </summary>
		/// <returns>Initialized instance of ISAPIAction</returns>
        ISAPIAction GetNewAction();

        /// <summary>
        /// Gets the action that belongs to the schedule with the given id.
        /// </summary>
        ISAPIAction GetActionBySchedule(int id);
    }
}
