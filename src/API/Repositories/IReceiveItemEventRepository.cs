using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for receive item events. It tracks each event's link to purchase order item
    /// lines, and the reversal events that cancel it.
    /// </summary>
    public interface IReceiveItemEventRepository : IRepository<ISAPIReceiveItemEvent>, IQueryableRepository<ISAPIReceiveItemEvent>
    {
        /// <summary>
        /// Gets a new instance of a Receive Items Event line
        /// </summary>
        ISAPIReceiveItemEventLine GetNewLine();

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>Number of items.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIReceiveItemEvent> query);

        /// <summary>
        /// Gets a list of Event By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>An enumerable of type <see cref="ISAPIReceiveItemEvent"/> matching the given Job Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIReceiveItemEvent> GetEventByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Gets the number of Events By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>The number of events matching the given Job Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/>  must not be <c>null</c>.</exception>
        int GetEventByJobIdCount(IUnitOfWork uow, int jobId);
        
        /// <summary>
        /// Gets the quantity of the given Receive Item Event  line ID. Active only
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderItemLineId">The purchase order item line id.</param>
        /// <returns>The quantity, or <c>null</c> if there is none.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        decimal? GetReceiveItemEventLineUnitCount(IUnitOfWork uow, int purchaseOrderItemLineId);

        /// <summary>
        /// Un-links receive item lines from purchase order item lines by setting <c>PurchaseOrderItemLineID</c> to <c>0</c> for
        /// each line of the specified receive item event.
        /// </summary>
        /// <param name="ds">The DS.</param>
        /// <param name="receiveEventId">The receive item event identifier.</param>
        void UnlinkReceiveItemEventLineToPurchaseOrderItemLine(IUnitOfWork ds, int receiveEventId);

        /// <summary>
        /// Gets the identifier of receive item by order identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="orderId">The order identifier.</param>
        /// <returns>
        /// The receive item identifier.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetReceiveItemIdByOrderId(IUnitOfWork uow, int orderId);

        /// <summary>
        /// Gets the receive item by order identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="orderId">The order identifier.</param>
        /// <returns>
        /// <see cref="IReceiveItemEvent "/> entity if found else null.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IReceiveItemEvent GetItemByOrderId(IUnitOfWork uow, int orderId);
        

        /// <summary>
        /// Gets the reversal receive item Id that reversed another by receive item identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="receiveItemId">The receive item identifier.</param>
        /// <returns>
        /// The reversal receive item Id that reversed the original item or null if there is no reversal.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int? GetReversalReceiveItemIdByReceiveItemId(IUnitOfWork uow, int receiveItemId);

        /// <summary>
        /// Sets the state of the receive item event to non editable.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="receiveEventId">The receive event identifier.</param>
        void SetReceiveItemEventToNonEditable(IUnitOfWork uow, int receiveEventId);

        /// <summary>
        /// Removes the reversal reference to event.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="receiveEventId">The receive event identifier.</param>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int receiveEventId);

        /// <summary>
        /// Determines whether the receive item with the specified identifier has a reversal.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="receiveItemId">The receive item identifier.</param>
        /// <returns>
        ///   <c>true</c> if reversal exists; otherwise, <c>false</c>.
        /// </returns>
        bool IsReceiveItemHasReversalByReceiveItemId(IUnitOfWork ds, int receiveItemId);

        /// <summary>
        /// Determines whether the receive item of the specified order identifier has a reversal.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="orderId">The order identifier.</param>
        /// <returns>
        ///   <c>true</c> if reversal exists; otherwise, <c>false</c>.
        /// </returns>
        bool IsReceiveItemHasReversalByOrderId(IUnitOfWork ds, int orderId);

        /// <summary>
        /// Determines whether reversal receive item exists with the specified identifier.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="receiveItemId">The receive item identifier.</param>
        /// <returns>
        ///   <c>true</c> if reversal exists; otherwise, <c>false</c>.
        /// </returns>
        bool IsReceiveItemReversalByReceiveItemId(IUnitOfWork ds, int receiveItemId);

        /// <summary>
        /// Determines whether reversal receive item exists with the specified order identifier.
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="orderId">The order identifier.</param>
        /// <returns>
        ///   <c>true</c> if reversal exists; otherwise, <c>false</c>.
        /// </returns>
        bool IsReceiveItemReversalByOrderId(IUnitOfWork ds, int orderId);
    }
}
