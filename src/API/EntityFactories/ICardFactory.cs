namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;
    using Services.API.ValueObjects;

    /// <summary>
    /// Entity Factory for ISAPICard
    /// </summary>
    public interface ICardFactory : IAggregateFactory<ISAPICard>
    {
        /// <summary>
        /// Each of these returns a new card of one kind: customer, supplier, personal or employee.
        /// </summary>
        ISAPICustomer GetNewCustomer();
        ISAPISupplier GetNewSupplier();
        ISAPIPersonal GetNewPersonal();
        ISAPIEmployee GetNewEmployee();

        /// <summary>
        /// Gets a new address value for a card.
        /// </summary>
        ISAPIAddress GetNewAddress();

        /// <summary>
        /// Gets a new custom field value for a card.
        /// </summary>
        ISAPICardCustomFieldValue GetNewCardCustomFieldValue();

        /// <summary>
        /// Gets a new pay allocation for an employee card.
        /// </summary>
        ISAPIEmployeePayAllocation GetNewEmployeePayAllocation();

        /// <summary>
        /// Gets the new card image.
        /// </summary>
        /// <param name="cardId">The card id.</param>
        ISAPICardImage GetNewCardImage(int cardId);
    }
}
