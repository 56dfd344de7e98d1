using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase order templates. A template can be made from an existing purchase
    /// order, and there is a factory for each template line kind.
    /// </summary>
    public interface IPurchaseOrderTemplateRepository : IRepository<ISAPIPurchaseOrderTemplate>, IQueryableRepository<ISAPIPurchaseOrderTemplate>
    {
        /// <summary>
        /// Gets a new instance of the Purchase Order template from a Purchase Order instance
        /// </summary>
        /// <param name="purchaseOrderEvent">The purchase order event.</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseOrderTemplate"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseOrderEvent"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseOrderTemplate GetNewItem(ISAPIPurchaseOrder purchaseOrderEvent);

        /// <summary>
        /// Gets a new Purchase order line instance
        /// </summary>
        ISAPIPurchaseOrderLineTemplate GetNewLine();

        /// <summary>
        /// Gets a new Purchase order Financial line instance
        /// </summary>
        ISAPIPurchaseOrderFinancialLineTemplate GetNewFinancialLine();

        /// <summary>
        /// Gets a new Purchase order Freight line instance
        /// </summary>
        ISAPIPurchaseOrderFreightLineTemplate GetNewFreightLine();

        /// <summary>
        /// Gets a new Purchase order miscellaneous line instance
        /// </summary>
        ISAPIPurchaseOrderMiscellaneousLineTemplate GetNewMiscellaneousLine();

        /// <summary>
        /// Gets a new Purchase order professional line line instance
        /// </summary>
        ISAPIPurchaseOrderProfessionalLineTemplate GetNewProfessionalLine();

        /// <summary>
        /// Gets a new Purchase order Header Line line instance
        /// </summary>
        ISAPIPurchaseOrderHeaderLineTemplate GetNewHeaderLine();

        /// <summary>
        /// Gets a new Purchase order Item line instance
        /// </summary>
        ISAPIPurchaseOrderItemLineTemplate GetNewItemLine();

        /// <summary>
        /// Gets a new Purchase order Sub Total line instance
        /// </summary>
        ISAPIPurchaseOrderSubTotalLineTemplate GetNewSubTotalLine();

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>Number of items.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseOrderTemplate> query);

        /// <summary>
        /// Gets a list of Purchase Order Templates By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>An enumerable of type <see cref="ISAPIPurchaseOrderTemplate"/> matching the given Job Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        System.Collections.Generic.IEnumerable<ISAPIPurchaseOrderTemplate> GetOrderTemplatesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Writes the given purchase order into the given template within the unit of work. Both
        /// the order and the template are supplied by the caller.
        /// </summary>
        void Save2Template(IUnitOfWork ds, ISAPIPurchaseOrder purchaseOrder, ISAPIPurchaseOrderTemplate template);

        /// <summary>
        /// Determines whether any items exist in the repository for the given query.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>
        ///   <c>true</c> if any items persisted; otherwise, <c>false</c>.
        /// </returns>
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseOrderTemplate> query);
    }
}
