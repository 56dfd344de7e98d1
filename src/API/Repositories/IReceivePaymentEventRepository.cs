using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for customer payment events. Besides the aggregate itself it hands out unsaved
    /// line objects, so payments can be allocated to sales and to sale orders through the same
    /// event type.
    /// </summary>
    public interface IReceivePaymentEventRepository : IRepository<ISAPIReceivePaymentEvent>
    {
        /// <summary>
        /// Get a new line for the event
        /// </summary>
        /// <returns></returns>
        ISAPIReceivePaymentToSaleEventLine GetNewSaleEventLine();

        /// <summary>
        /// Get a new sale order line for the event
        /// </summary>
        /// <returns></returns>
        ISAPIReceivePaymentToSaleOrderLine GetNewSaleOrderLine();

        /// <summary>
        /// Returns a list of Payment events allocated against a sale
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="saleId"></param>
        /// <returns></returns>
        IEnumerable<ISAPIReceivePaymentEvent> GetPaymentsForSale(IUnitOfWork uow, int saleId);

        /// <summary>
        /// Returns a list of Payment events allocated against a sale order
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        IEnumerable<ISAPIReceivePaymentEvent> GetPaymentsForOrder(IUnitOfWork uow, int orderId);

        /// <summary>
        /// Returns the count of receive payment events allocated to a customer category
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        int GetReceivePaymentEventByCategoryIdCount(IUnitOfWork uow, int categoryId);

        /// <summary>
        /// Returns a list of Payment events allocated to a customer category
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        IEnumerable<ISAPIReceivePaymentEvent> GetReceivePaymentEventByCategoryId(IUnitOfWork uow, int categoryId);

        /// <summary>
        /// Gets a count of all items in the data store, applying the criteria specified in the query to create a user defined sub set
        /// of records
        /// </summary>
        /// <param name="ds">The unit of work to use</param>
        /// <param name="query">
        /// The query whose criteria and sorting is to be applied when finding a sum count 
        /// of records in the data store.
        /// </param>
        /// <returns>
        /// The total number of items found.
        /// </returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIReceivePaymentEvent> query);

        /// <summary>
        /// Marks a receive payment event as "Receipt Already Printed" and adds a receipt number
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="eventId"></param>
        /// <param name="receiptNumber"></param>
        /// <returns></returns>
        bool UpdateReceiptAlreadyPrinted(IUnitOfWork uow, int eventId, string receiptNumber);

        /// <summary>Returns true if any payments have been allocated to the sale</summary>
        /// <param name="uow"></param>
        /// <param name="saleId"></param>
        /// <returns>True if any payments exist, else false</returns>
        bool HasAnyPaymentsForSale(IUnitOfWork uow, int saleId);

        /// <summary>Returns true if any payments have been allocated to the sale order</summary>
        /// <param name="uow"></param>
        /// <param name="orderId"></param>
        /// <returns>True if any payments exist, else false</returns>
        bool HasAnyPaymentsForOrder(IUnitOfWork uow, int orderId);

        /// <summary>
        /// Removes any references of a deleted receive payment from it's reversing payment
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="eventId">Event id of deleted event</param>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);

        /// <summary>
        /// Updates the document actions performed on a receive payment event
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="eventIds">Event ids</param>
        /// <param name="documentActionPerformed">Document action performed</param>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Check to see if there is a sub-transaction that links to the receive payment event
        /// </summary>
        /// <param name="ds">The unit of work to use</param>
        /// <param name="id">Event id of the receive payment event</param>
        /// <returns>True if there is any sub-transaction that links to the receive payment event, otherwise false</returns>
        bool HasSubTransactionLinkedToPaymentEvent(IUnitOfWork ds, int id);
    }
}
