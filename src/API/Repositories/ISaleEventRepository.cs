using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for sales and discount sales, which share one event type here. Each GetNew*Line
    /// method returns an unsaved line of one kind, and the caller attaches it to the sale. A sale
    /// can also be started from a template, an order or a quote.
    /// </summary>
    public interface ISaleEventRepository : IRepository<ISAPISaleEvent>, IQueryableRepository<ISAPISaleEvent>
    {
        ISAPISaleEventLine GetNewLine();
        ISAPISaleEventItemLine GetNewItemLine();
        ISAPISaleEventFreightLine GetNewFreightLine();
        ISAPISaleEventSubTotalLine GetNewSubTotalLine();
        ISAPISaleEventHeaderLine GetNewHeaderLine();
        ISAPISaleEventTimeBillingLine GetNewTimeBillingLine();
        ISAPISaleEventMiscellaneousLine GetNewMiscellaneousLine();
        ISAPISaleEventProfessionalLine GetNewProfessionalLine();
        ISAPISaleEventHistoricalLine GetNewHistoricalLine();
        IInvoicePaymentSchedule GetNewPaymentSchedule();
        /// <summary>
        /// Gets an aggregate root object instance not concretely persisted.
        /// </summary>
        /// <param name="eventTemplate">New Sale event will be created form the given template</param>
        /// <remarks>
        /// This method is primarily used by code to help create aggregates.
        /// </remarks>
        /// <returns>
        /// A new instance of an aggregate root object.
        /// </returns>
        ISAPISaleEvent GetNewItem(ISAPISaleEventTemplate eventTemplate);

        /// <summary>
        /// Builds an unsaved sale from an existing order, as when an order is converted to an
        /// invoice.
        /// </summary>
        ISAPISaleEvent GetSaleEvent(ISAPISaleOrder saleOrder);

        /// <summary>
        /// Builds an unsaved sale from an existing quote. Sales made this way can later be found
        /// with GetSalesByOriginatingQuoteId.
        /// </summary>
        ISAPISaleEvent GetSaleEvent(ISAPISaleQuote saleQuote);

        /// <summary>
        /// Determines whether there is already a Sale Event identified by the event id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <returns>True if a Sale Event already exists, otherwise false.</returns>
        bool IsDuplicateSaleEvent(IUnitOfWork uow, string eventId);

        /// <summary>
        /// Determines whether there is already a Sale or Discount Sale Event identified by the event id provided, not
        /// including the record with the specified id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <param name="excludeThisRecordId">Don't match any records that have this id</param>
        /// <returns>True if a Sale Event already exists, otherwise false.</returns>
        bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId);

        /// <summary>
        /// Returns a invoice number if there is existing a Sale or Discount Sale Event with the same
        /// invoice number, not including the record with the specified id provided, otherwise null
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="customerId">Customer id</param>
        /// <param name="customerPo">Customer purchase order number</param>
        /// <param name="excludeThisRecordId">Don't match any records that have this id</param>
        /// <returns>Invoice number if match found, else null</returns>
        string IsDuplicateCustomerPo(IUnitOfWork uow, int customerId, string customerPo, int excludeThisRecordId);

        /// <summary>
        /// Returns the next available event number from the list provided, otherwise returns null.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventIds">The list of eventId (or expected eventIds) of the Sale event to check</param>
        /// <returns>Event id value if available, otherwise null</returns>
        string GetNextAvailableEventIdOrNull(IUnitOfWork uow, List<string> eventIds);

        /// <summary>
        /// Returns the count of sales (and discount sales) belonging to a customer
        /// </summary>
        /// <param name="companyFile"> The company file in which to perform the operation </param>
        /// <param name="customerId">Id of value of the customer</param>
        /// <returns>Count of sales</returns>
        int GetSalesByCustomerCount(ISAPICompanyFile companyFile, int customerId);

        /// <summary>
        /// Returns a list of SaleEvent and DiscountSaleEvents based on their open status (in order of last updated
        /// in descending order)
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="customerId">Id of the customer</param>
        /// <param name="isOpen">Open status</param>
        /// <returns>List of sale and discount sale events having open status which matches to isOpen parameter</returns>
        IEnumerable<ISAPISaleEvent> GetSalesByCustomerAndOpenStatus(IUnitOfWork uow, int customerId, bool isOpen);

        /// <summary>
        /// Returns a list of SaleEvent and DiscountSaleEvents based on their credit status
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="customerId">Id of the customer</param>
        /// <param name="isCredit">Credit status</param>
        /// <returns>List of sale and discount sale events having credit status which matches to isCredit parameter</returns>
        IEnumerable<ISAPISaleEvent> GetSalesByCustomerAndCreditStatus(IUnitOfWork uow, int customerId, bool isCredit);

        /// <summary>
        /// Returns the count of sales (and discount sales) belonging to a customer
        /// </summary>
        /// <param name="companyFile"> The company file in which to perform the operation </param>
        /// <param name="customerId">id of the customer end</param>
        /// <param name="eventIds">array of event id</param>
        /// <returns>Count of sales</returns>
        int GetSalesByCustomer(ISAPICompanyFile companyFile, int customerId, int[] eventIds);

        /// <summary>
        /// Returns all sales belonging to a Job.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="jobId">Id value of the job</param>
        /// <returns>collection of sales</returns>
        IEnumerable<ISAPISaleEvent> GetSalesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns all Sales allocated from a specific tax code.
        /// </summary>
        /// <param name="uow">
        /// The unit of work in which to perform the operation.
        /// </param>
        /// <param name="taxCodeId">
        /// The id of the tax code.
        /// </param>
        /// <returns>
        /// A collection of sales that were allocated the specified tax code.
        /// </returns>
        IEnumerable<ISAPISaleEvent> GetSalesByTaxCodeId(IUnitOfWork uow, int taxCodeId);

        /// <summary>
        /// Returns all sales based on their originating Quote Id.
        /// </summary>
        /// <param name="session">The unit of work in which to perform the operation</param>
        /// <param name="id">The integer representation of the sale's SourceQuoteId</param>
        /// <returns>An iterable Enumerable containing only the child sales for that Quote</returns>
        IEnumerable<ISAPISaleEvent> GetSalesByOriginatingQuoteId(IUnitOfWork session, int id);

        /// <summary>
        /// Returns the date of the latest payment on invoice.
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="saleEventId">Sale event id</param>
        /// <returns>Date of last payment on invoice</returns>
        DateTime GetLastPaymentSettlementDate(IUnitOfWork uow, int saleEventId);

        /// <summary>
        /// Returns the date of the latest payment on invoice excluding the payment referred by paymentId
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="saleEventId">Sale event id</param>
        /// <param name="paymentId">Payment event id to exclude</param>
        /// <returns>Date of last payment on invoice</returns>
        DateTime GetLastPaymentSettlementDateExcludingThisPayment(IUnitOfWork uow, int saleEventId, int paymentId);

        /// <summary>
        /// Gets the all sales belonging to an activity slip transaction id.
        /// </summary>
        /// <param name="unitOfWork">The unit of work in which to perform the operation</param>
        /// <param name="id">The activity slip transaction id</param>
        /// <returns>The all sales which is using the activity slip</returns>
        IEnumerable<ISAPISaleEvent> GetSalesByActivitySlipTransactionId(IUnitOfWork unitOfWork, int id);

        /// <summary>
        /// Returns a collection of Sale Events which have been reversed by the Sale Event with the id provided.
        /// </summary>
        /// <param name="uow">
        /// The unit of work in which to perform the operation.
        /// </param>
        /// <param name="saleEventId">
        /// The id of the Sale Event on which the reverted events will be based.
        /// </param>
        /// <returns>
        /// An enumerable collection of Sale Events which reference the event identified by the id provided.
        /// </returns>
        IEnumerable<ISAPISaleEvent> GetSaleEventsByReversedSaleEventId(IUnitOfWork uow, int saleEventId);
        /// <summary>
        /// Counts only the rows that pass the query's filters, so it is cheaper than running the
        /// query and counting the results.
        /// </summary>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleEvent> query);

        /// <summary>
        /// Gets the most recent valid event id.
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <returns> The most recent valid event id</returns>
        IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow);

        // More Specifically, apply Query filters so only necessary rows picked
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleEvent> query);

        /// <summary>
        /// Finds and returns the total number of sales (SAPISaleEvents and SAPIDiscountSaleEvents) 
        /// in a specified job
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="jobId">The id of the job</param>
        /// <returns>The the total number of sales</returns>
        int GetSalesByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Records a document action on every listed event in one call. An empty list leaves
        /// nothing to update.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Updates Online Payment Method on a Sale Event where the Event Date is earlier than the cutoff date and
        /// Online Payment Method is not None
        /// </summary>
        /// <param name="uow">Unit of Work</param>
        /// <param name="cutoffDateExclusive">Date exclusive to Update records that were created with Event Date before the cut off date</param>
        /// <param name="onlinePaymentMethod">Online Payment Method id</param>
        /// <returns>List of sale and discount sale events having Date earlier than the cut off date</returns>
        List<int> UpdateOnlinePaymentMethod(IUnitOfWork uow, DateTime cutoffDateExclusive, int onlinePaymentMethod);
        
        /// <summary>
        /// Tests for any sale with this event id and takes no record to exclude. For an edit, use
        /// IsDuplicateEventId so the record being saved does not match itself.
        /// </summary>
        bool EventIdExists(IUnitOfWork uow, string eventId);
        /// <summary>
        /// Returns the other sale for this card that already carries the same customer reference,
        /// or null. Pass the id of the sale being edited as excludeThisRecordID so it is not
        /// matched against itself.
        /// </summary>
        ISAPISaleEvent GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = default(int?));

        /// <summary>
        /// Returns the screen recorded as having created the event with this id.
        /// </summary>
        int GetBusinessEventCreatedByScreenById(IUnitOfWork uow, int id);

        /// <summary>
        /// Determines whether cardId exists in the salesevents table.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="customerid">customer getting checked against</param>
        bool IsSalesExistsByCustomer(IUnitOfWork uow, int customerid);

        /// <summary>
        /// Gets a dictionary Key of list of sale order ids and Value of sale event ids from list of sale orders
        /// Dictionary enables retrieval of event ids associated with the sale orders
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="saleOrderIdList">List of sale order Ids</param>
        /// <returns>Returns a dictionary of Key: sale order Id and Value: Event id</returns>
        Dictionary<int, int> GetSaleEventIdListBySourceSaleOrderIdList(IUnitOfWork uow, List<int> saleOrderIdList);

        /// <summary>
        /// Returns flat line projections for one sale, in place of loading the whole aggregate.
        /// </summary>
        IEnumerable<ISAPISaleLineProjection> GetSaleEventLines(IUnitOfWork uow, int templateId);

        /// <summary>
        /// Retrieves sales events by invoice number
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="invoiceNo">The invoice number to search for</param>
        /// <returns>A collection of sales events matching the invoice number</returns>
        IEnumerable<ISAPISaleEvent> GetSaleEventsByInvoiceNo(IUnitOfWork uow, string invoiceNo);

        /// <summary>
        /// Retrieves sales events by reference for card
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="referenceForCard">The reference for card to search for</param>
        /// <returns>A collection of sales events matching the reference for card</returns>
        IEnumerable<ISAPISaleEvent> GetSaleEventsByReferenceForCard(IUnitOfWork uow, string referenceForCard);

        /// <summary>
        /// Checks if a sale event is a discount event
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="id">The sale event id</param>
        /// <returns>True if the sale event is a discount event, false otherwise</returns>
        bool IsDiscountEvent(IUnitOfWork uow, int id);
    }
}
