using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for sale orders and discount sale orders. An order can be started empty, from an
    /// order template or from a quote.
    /// </summary>
    public interface ISaleOrderRepository : IRepository<ISAPISaleOrder>, IQueryableRepository<ISAPISaleOrder>
    {
        /// <summary>
        /// Each GetNew*Line method returns an unsaved line of one kind for the caller to attach to
        /// an order.
        /// </summary>
        ISAPISaleOrderLine GetNewLine();
        ISAPISaleOrderItemLine GetNewItemLine();
        ISAPISaleOrderFreightLine GetNewFreightLine();
        ISAPISaleOrderSubTotalLine GetNewSubTotalLine();
        ISAPISaleOrderHeaderLine GetNewHeaderLine();
        ISAPISaleOrderTimeBillingLine GetNewTimeBillingLine();
        ISAPISaleOrderMiscellaneousLine GetNewMiscellaneousLine();
        ISAPISaleOrderProfessionalLine GetNewProfessionalLine();
        /// <summary>
        /// Gets an aggregate root object instance not concretely persisted.
        /// </summary>
        /// <param name="saleOrderTemplate">New order will be created form the given template</param>
        /// <remarks>
        /// This method is primarily used by code to help create aggregates.
        /// </remarks>
        /// <returns>
        /// A new instance of an aggregate root object.
        /// </returns>
        ISAPISaleOrder GetNewItem(ISAPISaleOrderTemplate saleOrderTemplate);

        /// <summary>
        /// Builds an unsaved order from an existing quote. GetOrdersByOriginatingQuoteId finds
        /// orders made this way.
        /// </summary>
        ISAPISaleOrder GetSaleOrder(ISAPISaleQuote saleQuote);

        /// <summary>
        /// Returns an unsaved adjustment line. Sales have no method of this kind.
        /// </summary>
        ISAPISaleOrderAdjustmentLine GetNewAdjustmentLine();

        /// <summary>
        /// Gets the total count of objects matching the query provided.
        /// </summary>
        /// <param name="ds">The unit of work in which to perform the operation.</param>
        /// <param name="query">An executable query of IAggregateRoots</param>
        /// <returns>The number of expected objects to be returned by the query.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleOrder> query);

        /// <summary>
        /// Returns the latest valid display id for saleOrder
        /// </summary>
        /// <param name="uow"></param>
        /// <returns></returns>
        IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow);

        /// <summary>
        /// Returns the total number of sale orders allocated to job
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        int GetSaleOrdersByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns a list of sale orders that have been allocated to job
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        IEnumerable<ISAPISaleOrder> GetSaleOrdersByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// new up a query and apply filters such that fastest (first True) is hit.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrder> query);

        /// <summary>
        /// get all orders by originating quote id
        /// </summary>
        /// <param name="session"></param>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        IEnumerable<ISAPISaleOrder> GetOrdersByOriginatingQuoteId(IUnitOfWork session, int quoteId);

        /// <summary>
        /// returns true if any orders have payments allocated with a given status
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        bool HasOrdersWithPayments(IUnitOfWork uow, SaleOrderStatus status);

        /// <summary>
        /// returns the number of open sale orders for the given customer id
        /// </summary>
        /// <param name="companyFile"></param>
        /// <param name="customerId"></param>
        /// <returns></returns>
        int GetNumberOfOpenSaleOrders(ISAPICompanyFile companyFile, int customerId);
        
        /// <summary>
        /// returns the number of open sale orders for an instance of a data store and customerId.
        /// passing in an int array of salid to do sorting.
        /// </summary>
        /// <param name="companyFile"> The company file in which to perform the operation </param>
        /// <param name="customerId"> The customer id</param>
        /// <param name="saleIds"> The array of sale id</param>
        /// <returns>int</returns>
        int GetNumberOfOpenSaleOrders(ISAPICompanyFile companyFile, int customerId, int[] saleIds);

        /// <summary>
        /// Gets a collection of sale orders based on their back order sale event id
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation.</param>
        /// <param name="saleEventId">
        /// The id of the Sale Event on which the reverted events will be based.
        /// </param>
        /// <returns>An iterable Enumerable containing only the child sales orders for a back order sale event id.</returns>
        IEnumerable<ISAPISaleOrder> GetSaleOrdersByBackOrderSaleEventId(IUnitOfWork uow, int saleEventId);

        /// <summary>
        /// Records a document action on every listed order in one call.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Check if at least one of the orders has been converted to Invoice
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="ids">Ids of orders</param>
        /// <returns>True if at least one of the orders has been converted to Invoice</returns>
        bool IsConvertedToInvoice(IUnitOfWork uow, IEnumerable<int> ids);

        /// <summary>
        /// Determines whether there is already a Customer Order or Discount Sale Order Event
        /// identified by the event id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <returns>True if a Sale Order Event already exists, otherwise false.</returns>
        bool EventIdExists(IUnitOfWork uow, string eventId);

        /// <summary>
        /// Determines whether there is already a Sale or Discount Sale Order Event identified by the event id provided, not
        /// including the record with the specified id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <param name="excludeThisRecordId">Don't match any records that have this id</param>
        /// <returns>True if a Sale Order Event already exists, otherwise false.</returns>
        bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId);

        /// <summary>
        /// Unlike the sale repository, this returns a string from the matching order and not the
        /// order itself. Null means there is no duplicate. Pass the id of the order being edited to
        /// exclude it.
        /// </summary>
        string GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = default(int?));
        /// <summary>
        /// Remove sale order template reference from sale order where the reference id is to the supplied value
        /// Does not remove the sale order itself and does not result in an unsaved change.
        /// </summary>
        /// <param name="uow">Unit of work in which to perform the operation.</param>
        /// <param name="sourceTemplateId">Id to remove reference to</param>
        void RemoveSaleOrderTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId);

        /// <summary>
        /// Returns flat line projections in place of the whole order aggregate.
        /// </summary>
        IEnumerable<ISAPISaleLineProjection> GetSaleOrderLines(IUnitOfWork uow, int templateId);
    }
}
