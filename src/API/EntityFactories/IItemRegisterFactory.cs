namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIItemRegister
    /// </summary>
    public interface IItemRegisterFactory : IAggregateFactory<ISAPIItemRegister>
    {
        /// <summary>
        /// Get an initialized occurrence of ISAPIItemRegister
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <returns>
        /// Initialized instance of ISAPIItemRegister
        /// </returns>
        ISAPIItemRegister GetNewItem(int itemId, int year, int month);
    }
}
