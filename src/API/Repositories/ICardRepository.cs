using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Card repository; its factory methods create unsaved objects for each card kind and the parts
    /// of a card.
    /// </summary>
    public interface ICardRepository : IRepository<ISAPICard>
    {
        ISAPICustomer GetNewCustomer();
        ISAPIEmployee GetNewEmployee();
        ISAPIPersonal GetNewPersonal();
        ISAPISupplier GetNewSupplier();
        ISAPIAddress GetNewAddress();
        ISAPICardCustomFieldValue GetNewCardCustomFieldValue();
        ISAPIEmployeePayAllocation GetNewEmployeePayAllocation();

        /// <summary>
        /// Needs the card ID up front because the image is tied to one card.
        /// </summary>
        ISAPICardImage GetNewCardImage(int cardId);
        ISAPICardImage GetCardImage(IUnitOfWork uow, int cardId);
        void SetCardImage(IUnitOfWork uow, ISAPICardImage image);
        void RemoveCardImage(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Clears references to this card acting as a sales person, so those records do not point
        /// at it afterward.
        /// </summary>
        void RemoveSalesPersonIdReferences(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Returns null when no card has that identifier.
        /// </summary>
        int? GetCardIdByIdentifier(IUnitOfWork uow, string identifier);

        /// <summary>
        /// Checks a stored card against the given CardType.
        /// </summary>
        bool CardIsType(IUnitOfWork uow, int cardId, CardType cardType);

        /// <summary>
        /// Tells if any cards are linked to a given account.
        /// </summary>
        /// <param name="accountId">account ID</param>
        /// <returns>true if card is found, otherwise false.</returns>
        bool HasCardsWithLinkedAccount(IUnitOfWork uow, int accountId);

        /// <summary>
        /// Tells if a merchant card is referenced by a bank feed rule. Affects the ability to delete or deactivate a
        /// merchant card.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="cardId">The card ID.</param>
        /// <returns>True if the merchant card is referenced, otherwise false.</returns>
        bool IsCardReferencedByBankFeedRules(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Sets the IsIncludedInTaxablePaymentsReporting flag after any previously set date to
        /// true. Should only be called when field is already true.
        /// eg. If there is a transaction which has the flag set before after the specified date.
        /// then that transactions flag will be set to true
        /// </summary>
        /// <param name="uow">The datasession.</param>
        /// <param name="supplierIds">The supplier ids that present in transactions to be affected.</param>
        /// <param name="fromDate">the date from which transactions are affected</param>
        void SetAllTransactionAsTaxablePaymentsReporting(
            IUnitOfWork uow, int[] supplierIds,
            System.DateTime fromDate);
    }
}
