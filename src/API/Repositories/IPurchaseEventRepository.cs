using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase events, which cover bills and also events built from purchase orders
    /// and quotes. It adds query support through IQueryableRepository, and line factories for each
    /// line kind.
    /// </summary>
    public interface IPurchaseEventRepository : IRepository<ISAPIPurchaseEvent>, IQueryableRepository<ISAPIPurchaseEvent>
    {
        /// <summary>
        /// Gets a new Purchase order line instance
        /// </summary>
        ISAPIPurchaseEventLine GetNewLine();

        /// <summary>
        /// Gets a new Purchase order  Item line instance
        /// </summary>
        ISAPIPurchaseEventItemLine GetNewItemLine();

        /// <summary>
        /// Gets a new Purchase order Freight line instance
        /// </summary>
        ISAPIPurchaseEventFreightLine GetNewFreightLine();

        /// <summary>
        /// Gets a new Purchase order Sub Total line instance
        /// </summary>
        ISAPIPurchaseEventSubTotalLine GetNewSubTotalLine();

        /// <summary>
        /// Gets a new Purchase order Header Line line instance
        /// </summary>
        ISAPIPurchaseEventHeaderLine GetNewHeaderLine();

        /// <summary>
        /// Gets a new Purchase order miscellaneous line instance
        /// </summary>
        ISAPIPurchaseEventMiscellaneousLine GetNewMiscellaneousLine();

        /// <summary>
        /// Gets a new Purchase order professional line line instance
        /// </summary>
        ISAPIPurchaseEventProfessionalLine GetNewProfessionalLine();

        /// <summary>
        /// Gets a new Purchase order Historical Line line instance
        /// </summary>
        ISAPIPurchaseEventHistoricalLine GetNewHistoricalLine();

        /// <summary>
        /// Gets a new instance of the Purchase order event from template instance
        /// </summary>
        /// <param name="eventTemplate">The event template.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseEvent"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="eventTemplate"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseEvent GetNewItem(ISAPIPurchaseEventTemplate eventTemplate);

        /// <summary>
        /// Gets a purchase event from a Purchase order instance
        /// </summary>
        /// <param name="purchaseOrder">The Purchase Order instance.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseEvent"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseOrder"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseEvent GetPurchaseEvent(ISAPIPurchaseOrder purchaseOrder);

        /// <summary>
        /// Gets a purchase event from a Purchase Quote instance
        /// </summary>
        /// <param name="purchaseQuote">The Purchase Quote instance.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseEvent"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseQuote"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseEvent GetPurchaseEvent(ISAPIPurchaseQuote purchaseQuote);

        /// <summary>
        /// Reimburse an expense item from a purchase event
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="eventId">The purchase event id.</param>
        /// <param name="lineId">The purchase line id.</param>
        /// <exception cref="System.ArgumentException">An expense was not found with Id <paramref name="lineId"/>.</exception>
        /// <exception cref="InvalidOperationException">The expense from event '{0}' was not refunded because the event status was not <see cref="ApprovalStatus.Accepted"/></exception>
        void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId);

        /// <summary>
        /// Un-Reimburse an expense item from a purchase event, this function is criterion base ONLY.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="eventId">The purchase event id.</param>
        /// <param name="lineId">The purchase line id.</param>
        /// <exception cref="System.ArgumentException">An expense was not found with Id <paramref name="lineId"/>.</exception>
        void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId);

        /// <summary>
        /// Gets the next available event identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="eventIds">The used event ids list.</param>
        /// <returns>The next available event ID.</returns>
        string GetNextAvailableEventIdOrNull(IUnitOfWork uow, List<string> eventIds);

        /// <summary>
        /// Determines whether any Purchase Event (includes Purchase Order, Quote and Bill) contains a duplicate Event Id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="eventId">The Event ID.</param>
        /// <param name="excludePurchaseEventRecordId">The Purchase Event ID.</param>
        /// <param name="excludePurchaseOrderRecordId">The Purchase Order ID.</param>
        /// <param name="excludePurchaseQuoteRecordId">The Purchase Quote ID.</param>
        /// <returns>
        ///   <c>true</c> if is duplicate; otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null.</c></exception>
        /// <exception cref="System.ArgumentNullException"><c>eventId</c> must not be <c>null</c>.</exception>
        bool IsDuplicatePurchaseEvent(
            IUnitOfWork uow,
            string eventId,
            int? excludePurchaseEventRecordId = null,
            int? excludePurchaseOrderRecordId = null,
            int? excludePurchaseQuoteRecordId = null);

        /// <summary>
        /// Determines whether any Purchase Event contains a duplicate Supplier Invoice number for a certain card id => excluding specified record.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="supplierId">The supplier card id.</param>
        /// <param name="supplierInvoice">The supplier invoice.</param>
        /// <param name="excludeThisRecordId">The excluded purchase event id.</param>
        /// <returns>Empty enumerable or an enumerable of the matching purchase events.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null.</c></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="supplierInvoice"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> IsDuplicateSupplierInvoice(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId);

        /// <summary>
        /// Gets the purchases count by the given card id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="cardId">The card id.</param>
        /// <returns>Number of purchases this card id is linked to.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetPurchasesByCardIdCount(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Gets a list of Purchases By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>An enumerable of type <see cref="ISAPIPurchaseEvent"/> matching the given Job Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> GetPurchasesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Gets the Purchases count by the given job id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job id.</param>
        /// <returns>The number of purchases by job</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetPurchasesByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Gets a list of Purchases By TaxCodeId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="taxCodeId">The taxCode Id.</param>
        /// <returns>An enumerable of type <see cref="ISAPIPurchaseEvent"/> matching the given Tax Code Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> GetPurchasesByTaxCodeId(IUnitOfWork uow, int taxCodeId);

        /// <summary>
        /// Gets the purchases by quote identifier.
        /// </summary>
        /// <param name="session">The unit of work.</param>
        /// <param name="id">The quote identifier.</param>
        /// <returns>An enumerable of <see cref="ISAPIPurchaseEvent"/> containing all purchases with the given quote identifier.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="session"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> GetPurchasesByOriginatingQuoteId(IUnitOfWork session, int id);

        /// <summary>
        /// Gets the purchases by order identifier.
        /// </summary>
        /// <param name="session">The unit of work.</param>
        /// <param name="id">The order identifier.</param>
        /// <returns>An enumerable of <see cref="ISAPIPurchaseEvent"/> containing all purchases with the given order identifier.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="session"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> GetPurchasesByOriginatingOrderId(IUnitOfWork session, int id);

        /// <summary>
        /// Gets the purchases identifier by event identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="eventId">The event identifier.</param>
        /// <returns>An enumerable of purchase Ids matching the given event Id</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="eventId"/> must not be <c>null</c>.</exception>
        IEnumerable<int> GetPurchasesIdByEventId(IUnitOfWork uow, string eventId);

        /// <summary>
        /// Gets the purchases identifier by reference for the card
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="referenceForCard">The reference for card.</param>
        /// <returns>An enumerable of purchase Ids matching the given referenceForCard.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="referenceForCard"/> must not be <c>null</c>.</exception>
        IEnumerable<int> GetPurchasesIdByReferenceForCard(IUnitOfWork uow, string referenceForCard);

        /// <summary>
        /// Gets a list of purchase events (by purchase event Id) that are related to this one --
        /// i.e the ID specified here corresponds to the ReversedPurchaseEventId in the returned list
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseEventId">The purchase event id.</param>
        /// <returns>A list of matching purchase events.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseEvent> GetPurchaseEventsByReversedPurchaseEventId(IUnitOfWork uow, int purchaseEventId);

        /// <summary>
        /// Returns true if the discount event with the specified Id exists, false otherwise.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="id">The discount event's Id</param>
        /// <returns>True if the discount event with the specified Id exists.</returns>
        bool IsDiscountEvent(IUnitOfWork uow, int id);

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>Number of items.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseEvent> query);

        /// <summary>
        /// Determines whether there is any items persisted matching the given query.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>
        ///   <c>true</c> if any items persisted; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c></exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="query"/> must not be <c>null</c></exception>
        /// <exception cref="System.ArgumentException"><paramref name="query"/> must not be an implementation of <see cref="T:IExecutableQuery"/></exception>
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseEvent> query);

        /// <summary>
        /// Applies one document action to every event id in the sequence. An empty sequence gives
        /// the method nothing to update.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Returns true when any purchase event refers to the given card id. Use it as a guard
        /// before removing that card.
        /// </summary>
        bool HasReferencedCard(IUnitOfWork uow, int cardId);

        /// <summary>
        /// Gets the date from the last settlement event payment associated with the payment event.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseEventId">The purchase event id.</param>
        /// <returns>
        /// A value of the payment settlement date field for the payment that was settled last.
        /// </returns>
        DateTime GetLastPaymentSettlementDate(IUnitOfWork uow, int purchaseEventId);

        /// <summary>
        /// Gets the last payment settlement date excluding this payment.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseEventId">The purchase event id.</param>
        /// <param name="paymentId">The payment id.</param>
        /// <returns>
        /// A value of the payment settlement date field for the payment that was settled last excluding the specified payment from the result.
        /// </returns>
        DateTime GetLastPaymentSettlementDateExcludingThisPayment(IUnitOfWork uow, int purchaseEventId, int paymentId);

        /// <summary>
        /// Gets screen UI identification value for purchase event related to purchase bill, purchase order receipt, receive item.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="id">The event ID.</param>
        /// <returns>Database value of screen UI identification</returns>
        int GetBusinessEventCreatedByScreenById(IUnitOfWork uow, int id);

        /// <summary>
        /// Gets the purchase event id list where the source purchase order id is the one in the source purchase order id list.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderIdList">The purchase order id list to match with PurchaseEvent.SourcePurchaseOrderId.</param>
        /// <returns>A dictionary of matching PurchaseEvent.RecordId as the dictionary key and its corresponding SourcePurchaseOrderId as the dictionary value.</returns>
        Dictionary<int, int> GetPurchaseEventIdListBySourcePurchaseOrderIdList(IUnitOfWork uow, List<int> purchaseOrderIdList);

        /// <summary>
        /// Gets the Duplicate SupplierInvoice Record for P.Bill and return BillId or null if the desired record is not found
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="supplierId">The supplier card id.</param>
        /// <param name="supplierInvoice">The supplier invoice.</param>
        /// <param name="excludeThisRecordId">The excluded purchase event id.</param>
        /// <returns>Null or EventId of the event if it was found/exist. EventId</returns>
        string GetDuplicateSupplierInvoiceId(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId);
    }
}
