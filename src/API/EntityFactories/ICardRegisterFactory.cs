namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Enums;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPICardRegister
    /// </summary>
    public interface ICardRegisterFactory : IAggregateFactory<ISAPICardRegister>
    {
        /// <summary>
        /// Get an initialized occurrence of ISAPICardRegister
        /// </summary>
        /// <param name="cardId">The card id.</param>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <returns>
        /// Initialized instance of ISAPICardRegister
        /// </returns>
        ISAPICardRegister GetNewItem(int cardId, int year, MonthsOfYear month);
    }
}
