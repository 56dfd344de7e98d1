using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Repository for settle sale return events, which allocate a sale return against sales or sale
	/// orders.
	/// </summary>
	public interface ISettleSaleReturnEventRepository : IRepository<ISAPISettleSaleReturnEvent>
	{
		/// <summary>
		/// Gets a new ISAPISettleSaleReturnToSaleEventLine.
		/// </summary>
		/// <returns>A ISAPISettleSaleReturnToSaleEventLine.</returns>
		ISAPISettleSaleReturnToSaleEventLine GetNewSaleEventLine();

		/// <summary>
		/// Gets a new ISAPISettleSaleReturnToSaleOrderLine.
		/// </summary>
		/// <returns>A ISAPISettleSaleReturnToSaleOrderLine.</returns>
		ISAPISettleSaleReturnToSaleOrderLine GetNewSaleOrderLine();

		/// <summary>
		/// Returns all settle sale return events allocated to the sale with the specified sale id
		/// </summary>
		/// <param name="uow">IUoW</param>
		/// <param name="saleId">Sale Id</param>
		/// <returns>Collection of settle sale return events</returns>
		IEnumerable<ISAPISettleSaleReturnEvent> GetReturnsAllocatedForSale(IUnitOfWork uow, int saleId);

		/// <summary>
		/// Returns all settle sale order return events allocated to the sale with the specified sale id
		/// </summary>
		/// <param name="uow">IUoW</param>
		/// <param name="saleId">Sale Id</param>
		/// <returns>Collection of settle sale order return events</returns>
		IEnumerable<ISAPISettleSaleReturnEvent> GetReturnsAllocatedForSaleOrder(IUnitOfWork uow, int saleId);
	   
		/// <summary>
		///     Gets the settle sale return items by the specified Job id
		/// </summary>
		/// <param name="jobId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISettleSaleReturnEvent> GetSettleSaleReturnByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Counts the settle sale return events for the job; use it when only the number is needed.
		/// </summary>
		int GetSettleSaleReturnByJobIdCount(IUnitOfWork uow, int jobId);

		/// <summary>
		///     Gets the settle sale return items by the specified Category id
		/// </summary>
		/// <param name="categoryId"></param>
		/// <returns></returns>
		IEnumerable<ISAPISettleSaleReturnEvent> GetSettleSaleReturnByCategoryId(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Counts the settle sale return events for the category; use it when only the number is
		/// needed.
		/// </summary>
		int GetSettleSaleReturnByCategoryIdCount(IUnitOfWork uow, int categoryId);

		/// <summary>
		/// Checks whether another settle sale return event already uses this event id. thisRecordId
		/// is nullable so a record that has not been saved yet can be checked as well as an
		/// existing one.
		/// </summary>
		bool IsDuplicateSettleSaleReturnEvent(IUnitOfWork uow, string eventId, int? thisRecordId);

		/// <summary>
		/// Returns the settle sale return events whose reversal parent is the given sale id.
		/// </summary>
		IEnumerable<ISAPISettleSaleReturnEvent> GetSettleSaleReturnByReversalParent(IUnitOfWork uow, int parentSaleId);

		/// <summary>
		/// Reports whether any return is allocated to the sale, without loading the events.
		/// </summary>
		bool HasAnyReturnsAllocatedForSale(IUnitOfWork uow, int saleId);
		/// <summary>
		/// Reports whether any return is allocated to the sale order with this id, without loading
		/// the events.
		/// </summary>
		bool HasAnyReturnsAllocatedForSaleOrder(IUnitOfWork uow, int saleId);
	}
}
