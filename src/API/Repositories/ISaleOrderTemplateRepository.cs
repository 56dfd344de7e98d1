using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for sale order templates, whose lines mirror the order line kinds, including a
    /// financial line.
    /// </summary>
    public interface ISaleOrderTemplateRepository : IRepository<ISAPISaleOrderTemplate>, IQueryableRepository<ISAPISaleOrderTemplate>
    {
        /// <summary>
        /// Each GetNew*Line method returns an unsaved template line of one kind, which persists
        /// only once it is added to a template.
        /// </summary>
        ISAPISaleOrderLineTemplate GetNewLine();
        ISAPISaleOrderItemLineTemplate GetNewItemLine();
        ISAPISaleOrderFinancialLineTemplate GetNewFinancialLine();
        ISAPISaleOrderFreightLineTemplate GetNewFreightLine();
        ISAPISaleOrderSubTotalLineTemplate GetNewSubTotalLine();
        ISAPISaleOrderHeaderLineTemplate GetNewHeaderLine();
        ISAPISaleOrderTimeBillingLineTemplate GetNewTimeBillingLine();
        ISAPISaleOrderMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPISaleOrderProfessionalLineTemplate GetNewProfessionalLine();
        /// <summary>
        /// Gets the new ISAPISaleOrderTemplate
        /// </summary>
        /// <remarks>Will populate with all defaults and fields</remarks>
        /// <param name="saleOrderEvent">template information will be copied from this parameter</param>
        /// <returns> ISAPISaleOrderTemplate</returns>
        ISAPISaleOrderTemplate GetNewItem(ISAPISaleOrder saleOrderEvent);

        /// <summary>
        /// Gets the total count of templates matching the query provided.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleOrderTemplate> query);

        /// <summary>
        /// new up a query and apply filters such that fastest (first True) is hit.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPISaleOrderTemplate> query);

        /// <summary>
        /// Gets order templates based on Job
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="jobId">job to get ids</param>
        /// <returns></returns>
        IEnumerable<ISAPISaleOrderTemplate> GetOrderTemplatesByJobId(IUnitOfWork uow, int jobId);
        /// <summary>
        /// Copies the order's contents into the given template within the unit of work. This method
        /// creates no new template.
        /// </summary>
        void Save2Template (IUnitOfWork ds, ISAPISaleOrder saleOrder, ISAPISaleOrderTemplate template);
        
        /// <summary>
        /// Returns flat line projections in place of the whole template aggregate. Note that the
        /// parameter is named as a sale event id.
        /// </summary>
        IEnumerable<ISAPISaleLineProjection> GetSaleOrderLines(IUnitOfWork uow, int saleEventId);
    }
}
