using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for refunds received from suppliers. Lines come from GetNewLine and allocate the
    /// refund to purchases. Lookups by job and by customer category come in pairs, a list and a
    /// count, so callers can test for use without loading the events.
    /// </summary>
    public interface IReceiveRefundEventRepository : IRepository<ISAPIReceiveRefundEvent>
    {
        /// <summary>
        /// Get a new line for the event
        /// </summary>
        /// <returns></returns>
        ISAPIReceiveRefundForPurchaseEventLine GetNewLine();

        /// <summary>
        /// Returns a list of ReceiveRefund events allocated to a job
        /// </summary>
        IEnumerable<ISAPIReceiveRefundEvent> GetReceiveRefundByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns the count of ReceiveRefund events allocated to a job
        /// </summary>
        int GetReceiveRefundByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns a list of ReceiveRefund events allocated to a customer category
        /// </summary>
        IEnumerable<ISAPIReceiveRefundEvent> GetReceiveRefundByCategoryId(IUnitOfWork uow, int categoryId);

        /// <summary>
        /// Returns the count of ReceiveRefund events allocated to a customer category
        /// </summary>
        int GetReceiveRefundByCategoryIdCount(IUnitOfWork uow, int categoryId);

        /// <summary>
        /// Returns a list of RefundAllocatedForPurchase events allocated to a purchase event
        /// </summary>
        IEnumerable<ISAPIReceiveRefundEvent> GetRefundAllocatedForPurchase(IUnitOfWork uow, int purchaseId);

        /// <summary>
        /// Tests whether a receive refund event already exists for a given event id
        /// </summary>
        /// <param name="uow"> The unit of work to use </param>
        /// <param name="eventId">The eventId (or expected eventId) of the receive refund event to check</param>
        /// <param name="thisRecordId">Value (or expected value) of the surrograte primary key of the item being tested</param>
        /// <returns>True if the RecieveRefundEvent already exists, otherwise false</returns>
        bool IsDuplicateReceiveRefundEvent(IUnitOfWork uow, string eventId, int? thisRecordId);

        /// <summary>
        /// Returns whether a refund is present for a purchase
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="purchaseId"></param>
        /// <returns></returns>
        bool HasAnyRefundAllocatedForPurchase(IUnitOfWork uow, int purchaseId);

        /// <summary>
        /// Removes any references of a deleted receive refund from it's reversing refund
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="eventId">Event id of deleted event</param>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
    }
}
