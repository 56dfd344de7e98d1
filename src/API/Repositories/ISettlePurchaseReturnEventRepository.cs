using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for settle purchase return events, which allocate a purchase return against
	/// purchases or purchase orders.
	/// </summary>
	public interface ISettlePurchaseReturnEventRepository: IRepository<ISAPISettlePurchaseReturnEvent>
	{
		/// <summary>
		/// Gets a new ISAPISettlePurchaseReturnToPurchaseEventLine.
		/// </summary>
		/// <returns>A ISAPISettlePurchaseReturnToPurchaseEventLine.</returns>
		ISAPISettlePurchaseReturnToPurchaseEventLine GetNewEventLine();

		/// <summary>
		/// Gets a new ISAPISettlePurchaseReturnToPurchaseOrderLine.
		/// </summary>
		/// <returns>A ISAPISettlePurchaseReturnToPurchaseOrderLine.</returns>
		ISAPISettlePurchaseReturnToPurchaseOrderLine GetNewOrderLine();

		/// <summary>
		/// Returns all settle purchase return events allocated to the purchase with the specified purchase id
		/// </summary>
		/// <param name="uow">IUoW</param>
		/// <param name="purchaseId">Purchase Id</param>
		/// <returns>Collection of settle purchase return events</returns>
		IEnumerable<ISAPISettlePurchaseReturnEvent> GetReturnsAllocatedForPurchase(IUnitOfWork uow, int purchaseId);

		/// <summary>
		/// Returns all settle purchase order return events allocated to the purchase with the specified purchase id
		/// </summary>
		/// <param name="uow">IUoW</param>
		/// <param name="purchaseId">Purchase Id</param>
		/// <returns>Collection of settle purchase order return events</returns>
		IEnumerable<ISAPISettlePurchaseReturnEvent> GetReturnsAllocatedForPurchaseOrder(IUnitOfWork uow, int purchaseId);
		
		/// <summary>
		///     Gets the settle purchase return items by the specified job id
		/// </summary>
		/// <param name="jobId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Counts the settle purchase return events for the job; use it when only the number is
		/// needed.
		/// </summary>
		int GetSettlePurchaseReturnByJobIdCount(IUnitOfWork uow, int jobId);

		/// <summary>
		///     Gets the settle purchase return items by the specified category id
		/// </summary>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByCategoryId(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Counts the settle purchase return events for the category; use it when only the number
		/// is needed.
		/// </summary>
		int GetSettlePurchaseReturnByCategoryIdCount(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Checks whether another settle purchase return event already uses this event id.
		/// thisRecordId is nullable so a record that has not been saved yet can be checked as well
		/// as an existing one.
		/// </summary>
		bool IsDuplicateSettlePurchaseReturnEvent(IUnitOfWork uow, string eventId, int? thisRecordId);

		/// <summary>
		/// Returns the settle purchase return events whose reversal parent is the given id.
		/// </summary>
		IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByReversalParent(IUnitOfWork unitOfWork, int parentId);

		/// <summary>
		/// Reports whether any return is allocated to the purchase, without loading the events.
		/// </summary>
		bool HasAnyReturnsAllocatedForPurchase(IUnitOfWork uow, int purchaseId);
	}
}
