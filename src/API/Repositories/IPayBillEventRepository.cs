namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System.Collections.Generic;
	using System.Linq;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.Events;

	/// <summary>
	///     Repository for PayBillEvent
	/// </summary>
	public interface IPayBillEventRepository : IRepository<ISAPIPayBillEvent>
	{
		#region New Methods

		/// <summary>
		///     Get's an instance of an IPayBillToPurchaseEventLine
		/// </summary>
		/// <returns> An instance of a PayBillToPurchaseEventLine </returns>
		ISAPIPayBillToPurchaseEventLine GetNewPurchaseEventLine();

		/// <summary>
		/// Get's an instance of an IPayBillToPurchaseOrderLine
		/// </summary>
		/// <returns> An instance of a PayBillToPurchaseOrderLine </returns>
		ISAPIPayBillToPurchaseOrderLine GetNewPurchaseOrderLine();

		#endregion

		#region GetPayments..

		/// <summary>
		/// Gets the payments for Purchase.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="saleId">The purchase id.</param>
		/// <returns> A list of Payment </returns>
		IEnumerable<ISAPIPayBillEvent> GetPaymentsForPurchase(IUnitOfWork uow, int saleId);

		/// <summary>
		/// Gets the payments for order.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="orderId">The order id.</param>
		/// <returns> a list of purchase orders </returns>
		IEnumerable<ISAPIPayBillEvent> GetPaymentsForOrder(IUnitOfWork uow, int orderId);

		#endregion

		#region GetRefunds..

		/// <summary>
		/// Gets the purchase bill by job id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="jobId">The job id.</param>
		/// <returns>a list of bill</returns>
		IEnumerable<ISAPIPayBillEvent> GetPayBillByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Gets the purchase bill by job id count.
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <param name="jobId">Job id Id</param>
		/// <returns>bill count</returns>
		int GetPayBillByJobIdCount(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Gets the pay bill by category id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="categoryId">The category id.</param>
		/// <returns> an enumerable of pay bill event</returns>
		IEnumerable<ISAPIPayBillEvent> GetPayBillByCategoryId(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Gets the pay bill by category id count.
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <param name="categoryId">category id</param>
		/// <returns> an integer contains the count</returns>
		int GetPayBillByCategoryIdCount(IUnitOfWork uow, int categoryId);

		#endregion

		#region Validations...

		/// <summary>
		/// Determines whether [is duplicate payment event] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="eventId">The event id.</param>
		/// <returns>
		///   <c>true</c> if [is duplicate payment event] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool IsDuplicatePayBillEvent(IUnitOfWork uow, string eventId, int? thisRecordId);

		/// <summary>
		/// Is from the same Card and ChequeNumber
		/// </summary>
		/// <param name="uow">unit of work</param>
		/// <param name="eventToValidate"> Event to Validate</param>
		/// <returns>true if the event is valid</returns>
		bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate);

		#endregion

		#region Update Methods...

		/// <summary>
		/// Updates the document action performed on the events.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="eventIds">The event ids.</param>
		/// <param name="documentActionPerformed">The document action performed.</param>
		void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

		/// <summary>
		/// Updates payment as already printed
		/// </summary>
		/// <param name="uow">unit of work</param>
		/// <param name="eventId">payment Id</param>
		/// <param name="chequeNumber">check number</param>
		/// <returns>the cleanup required</returns>
		int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber);

		#endregion

		/// <summary>
		/// Determines whether any pay bill events are recorded against the specified purchase. Use
		/// it when only a yes or no is needed; it returns a bool rather than the list that
		/// GetPaymentsForPurchase returns for the same purchase.
		/// </summary>
		bool HasAnyPaymentsForPurchase(IUnitOfWork uow, int purchaseId);

		/// <summary>
		/// Removes the reversal reference to event.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="eventId">The event id.</param>
		void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
	}
}
