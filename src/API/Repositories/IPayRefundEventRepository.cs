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
	///     Repository for PayRefundEvent
	/// </summary>
	public interface IPayRefundEventRepository : IRepository<ISAPIPayRefundEvent>
	{
		#region New Methods

		/// <summary>
		///     Get's an instance of a New IPayRefundForSaleEventLine
		/// </summary>
		/// <returns> A new instance of PayRefundEventLine </returns>
		ISAPIPayRefundForSaleEventLine GetNewLine();

		#endregion

		#region GetRefunds..

		/// <summary>
		/// Gets the sale refundby job id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="jobId">The job id.</param>
		/// <returns>a list of refunds</returns>
		IEnumerable<ISAPIPayRefundEvent> GetPayRefundByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Gets the sale refund by job id count.
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <param name="jobId">Job id Id</param>
		/// <returns>refund count</returns>
		int GetPayRefundByJobIdCount(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Gets the sale refund total amount by category id.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="categoryId">The category id.</param>
		/// <returns> an enumerable of pay refund event</returns>
		IEnumerable<ISAPIPayRefundEvent> GetPayRefundByCategoryId(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Gets the sale refund total amount by category id count.
		/// </summary>
		/// <param name="uow">the uow</param>
		/// <param name="categoryId">category id</param>
		/// <returns> an integer contains the count</returns>
		int GetPayRefundByCategoryIdCount(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Returns all the sale refunds allocated for a sale
		/// </summary>
		/// <param name="uow"> UnitOfWork object </param>
		/// <param name="saleId"> Id per se </param>
		/// <returns> All the sale refunds allocated for a sale </returns>
		IEnumerable<ISAPIPayRefundEvent> GetRefundAllocatedForSale(IUnitOfWork uow, int saleId);

		#endregion

		#region Validations...

		/// <summary>
		/// Determines whether [is duplicate pay refund event] [the specified uow].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="eventId">The event id.</param>
		/// <returns>
		///   <c>true</c> if [is duplicate pay refund event] [the specified uow]; otherwise, <c>false</c>.
		/// </returns>
		bool IsDuplicatePayRefundEvent(IUnitOfWork uow, string eventId, int? thisRecordId);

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
		/// <param name="documentActionPerformed">if DocumentAction performed by user or by system.</param>
		void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

		/// <summary>
		/// Updates refund as already printed
		/// </summary>
		/// <param name="uow">unit of work</param>
		/// <param name="eventId">payment Id</param>
		/// <param name="chequeNumber">check number</param>
		/// <returns>the cleanup required</returns>
		int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber);
		#endregion

		#region has records

		/// <summary>
		/// Has any refund allocated for a sale
		/// </summary>
		/// <param name="uow"> Unit of work </param>
		/// <param name="saleId"> Id per se </param>
		/// <returns> Is there a refund allocated for the sale or not! </returns>
		bool HasAnyRefundAllocatedForSale(IUnitOfWork uow, int saleId);

		#endregion

		/// <summary>
		/// Removes the reversal reference to event.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="eventId">The event id.</param>
		void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);

		/// <summary>
		/// Get pay refund event by sale event id.
		/// </summary>
		/// <param name="uow">The UoW.</param>
		/// <param name="saleEventId">The sale event id.</param>
		IEnumerable<ISAPIPayRefundEvent> GetRefundsBySaleEventId(IUnitOfWork uow, int saleEventId);
	}
}
