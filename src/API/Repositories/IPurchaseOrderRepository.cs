using System.Collections.Generic;
using VALNEVIK.Huxley.API.Compliance;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase orders. New orders can be created from a template, a purchase quote,
    /// a sale quote, a sale order, an item, or another purchase order, each through its own
    /// GetNewItem overload.
    /// </summary>
    public interface IPurchaseOrderRepository : IRepository<ISAPIPurchaseOrder>, IQueryableRepository<ISAPIPurchaseOrder>
    {
        /// <summary>
        /// Gets a new instance of the Purchase Order from template instance
        /// </summary>
        /// <param name="purchaseOrderTemplate">The purchase order template.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseOrder"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseOrderTemplate"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrderTemplate purchaseOrderTemplate);

        /// <summary>
        /// Gets a new instance of the Purchase Order from a Purchase quote instance
        /// </summary>
        /// <param name="purchaseQuoteEvent">The purchase quote event.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseOrder"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseQuoteEvent"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseQuote purchaseQuoteEvent);

        /// <summary>
        /// Creates a purchase order from a sale quote. The parameter name is the same one used by
        /// the purchase quote overload, but the type is ISAPISaleQuote.
        /// </summary>
        ISAPIPurchaseOrder GetNewItem(ISAPISaleQuote purchaseQuoteEvent);

        /// <summary>
        /// Creates a purchase order from a sale order. The parameter name is the same one used by
        /// the purchase quote overload, but the type is ISAPISaleOrder.
        /// </summary>
        ISAPIPurchaseOrder GetNewItem(ISAPISaleOrder purchaseQuoteEvent);
        
        /// <summary>
        /// Gets a new instance of the Purchase Order from an Item instance.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseOrder"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="item"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseOrder GetNewItem(ISAPIItem item);

        /// <summary>
        /// Gets the new item.
        /// </summary>
        /// <param name="purchaseOrder">The purchase order.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseOrder"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseOrder"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseOrder GetNewItem(ISAPIPurchaseOrder purchaseOrder);

        /// <summary>
        /// Gets a new Purchase order line instance
        /// </summary>
        ISAPIPurchaseOrderLine GetNewLine();

        /// <summary>
        /// Gets a new Purchase order Financial line instance
        /// </summary>
        ISAPIPurchaseOrderFinancialLine GetNewFinancialLine();

        /// <summary>
        /// Gets a new Purchase order Freight line instance
        /// </summary>
        ISAPIPurchaseOrderFreightLine GetNewFreightLine();

        /// <summary>
        /// Gets a new Purchase order Header Line line instance
        /// </summary>
        ISAPIPurchaseOrderHeaderLine GetNewHeaderLine();

        /// <summary>
        /// Gets a new Purchase order Item line instance
        /// </summary>
        ISAPIPurchaseOrderItemLine GetNewItemLine();

        /// <summary>
        /// Gets a new Purchase order Sub Total line instance
        /// </summary>
        ISAPIPurchaseOrderSubTotalLine GetNewSubTotalLine();

        /// <summary>
        /// Gets a new Purchase order Adjustment line instance
        /// </summary>
        ISAPIPurchaseOrderAdjustmentLine GetNewAdjustmentLine();

        /// <summary>
        /// Gets a new Purchase order miscellaneous line instance
        /// </summary>
        ISAPIPurchaseOrderMiscellaneousLine GetNewMiscellaneousLine();

        /// <summary>
        /// Gets a new Purchase order professional line line instance
        /// </summary>
        ISAPIPurchaseOrderProfessionalLine GetNewProfessionalLine();

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>
        /// Number of items.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="ds"/> must not be <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="query"/> must not be <c>null</c>.</exception>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseOrder> query);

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
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrder> query);

        /// <summary>
        /// Gets the Purchase orders count by the given job id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job id.</param>
        /// <returns>Number of distinct orders corresponding to the specified job identifier</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetPurchaseOrdersByJobIdCount(IUnitOfWork uow, int jobId);
        
        /// <summary>
        /// Gets a list of Purchase Orders By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>
        /// A collection of order events
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseOrder> GetPurchaseOrdersByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Gets the quantity of the given purchase order item line ID.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderItemLineId">The purchase order item line id.</param>
        /// <returns>
        /// The quantity of the purchase order item line ID
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        decimal GetPurchaseOrderItemLineUnitCount(IUnitOfWork uow, int purchaseOrderItemLineId);

        /// <summary>
        /// Determines whether the given purchase order contain any item lines.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderId">The purchase order id.</param>
        /// <returns>
        ///   <c>true</c> if the purchase order contains item lines; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        bool IsPurchaseOrderItemLayout(IUnitOfWork uow, int purchaseOrderId);

        /// <summary>
        /// Updates the reportable status.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="reportablePayments">The reportable payments.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        void UpdateReportableStatus(IUnitOfWork uow, IEnumerable<IReportablePaymentDTO> reportablePayments);
        
        /// <summary>
        /// Gets the originating quote identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderId">The purchase order identifier.</param>
        /// <returns>The Id of the quote that was converted in to this purchase order or null 
        /// if there is no originating quote associated with this purchase order</returns>
        int? GetOriginatingQuoteId(IUnitOfWork uow, int purchaseOrderId);

        /// <summary>
        /// Gets the orders by originating quote identifier.
        /// </summary>
        /// <param name="session">The unit of work.</param>
        /// <param name="quoteId">The quote identifier.</param>
        /// <returns>An enumerable of <see cref="ISAPIPurchaseOrder"/> containing all orders with the given quote identifier.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="session"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseOrder> GetOrdersByOriginatingQuoteId(IUnitOfWork session, int quoteId);
        
        /// <summary>
        /// Gets the Purchase orders count by the given card id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="supplierId">The supplier card id.</param>
        /// <returns>Number of purchase(s) with this card id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetPurchaseOrdersByCardCount(IUnitOfWork uow, int supplierId);

        /// <summary>
        /// Gets the purchase order with back order purchase event identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseEventId">The purchase event Id.</param>
        /// <returns>The (first) purchase order with the back order purchase event id</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        ISAPIPurchaseOrder GetPurchaseOrdersByBackOrderPurchaseEventId(IUnitOfWork uow, int purchaseEventId);

        /// <summary>
        /// Applies one document action to every order id in the sequence. An empty sequence gives
        /// the method nothing to update.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Takes a set of order ids and returns a single boolean for the whole set, not one result
        /// per id.
        /// </summary>
        bool IsConvertedToBill(IUnitOfWork uow, IEnumerable<int> ids);
        
        /// <summary>
        /// Determines whether is a non-inventoried item bought in the specific purchase order identifier.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="purchaseOrderItemLineId">The purchase order item line identifier.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>
        ///   <c>true</c> if is a non-inventoried item; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        bool IsNonInventoriedItemInPurchaseOrder(IUnitOfWork uow, int purchaseOrderItemLineId, int itemId);

        /// <summary>
        /// Gets indicator related to the purchase status for the given order.  The possible values
        /// are PartiallyPurchased or FullyPurchased.
        /// </summary>
        /// <param name="uow">The UnitOfWork.</param>
        /// <param name="orderId">The key of the order to check purchase status for.</param>
        /// <returns>The PurchaseStatus indicator</returns>
        int GetPurchaseStatus(IUnitOfWork uow, int orderId);

        /// <summary>
        /// Remove any reference of the specified source template id.
        /// <para>
        /// This is a cleanup required when deleting a purchase order template with reference by the purchase order.
        /// </para>
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="sourceTemplateId">The source template identifier.</param>
        void RemovePurchaseOrderTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId);
    }
}
