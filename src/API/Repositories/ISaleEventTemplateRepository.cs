using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for sale templates. A template's lines mirror the sale line kinds, and a template
    /// can be built from an existing sale.
    /// </summary>
    public interface ISaleEventTemplateRepository : IRepository<ISAPISaleEventTemplate>, IQueryableRepository<ISAPISaleEventTemplate>
    {
        /// <summary>
        /// Returns an unsaved template line of the base kind. The methods below return the specific
        /// kinds.
        /// </summary>
        ISAPISaleEventLineTemplate GetNewLine();

        /// <summary>
        /// Gets non persisted instance of the timebilling line template object
        /// </summary>
        ISAPISaleEventTimeBillingLineTemplate GetNewTimeBillingLine();

        /// <summary>
        /// Gets non persisted instance of the subtotal line template object
        /// </summary>
        ISAPISaleEventSubTotalLineTemplate GetNewSubTotalLine();

        /// <summary>
        /// Creates a new item line.
        /// </summary>
        /// <returns>
        /// Returns a non persisted instance of the item line template object
        /// </returns>        
        ISAPISaleEventItemLineTemplate GetNewItemLine();

        /// <summary>
        ///  Creates a new header line.
        /// </summary>
        /// <returns>
        /// Returns a non persisted instance of the headerline template object
        /// </returns>
        ISAPISaleEventHeaderLineTemplate GetNewHeaderLine();
        /// <summary>
        /// Like the other GetNew*Line methods, these return unsaved lines, which persist only once
        /// they are added to a template.
        /// </summary>
        ISAPISaleEventFreightLineTemplate GetNewFreightLine();
        ISAPISaleEventMiscellaneousLineTemplate GetNewMiscellaneousLine();
        ISAPISaleEventProfessionalLineTemplate GetNewProfessionalLine();
        /// <summary>
        /// Gets the new ISAPISaleEventTemplate
        /// </summary>
        /// <remarks>Will populate with all defaults and fields</remarks>
        /// <param name="saleEvent">eventpopulatethetemplateform</param>
        /// <returns> ISAPISaleEventTemplate</returns>
        ISAPISaleEventTemplate GetNewItem(ISAPISaleEvent saleEvent);

        //More Specifically, apply Query filters so only necessary rows picked
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleEventTemplate> query);

        /// <summary>
        /// new up a query and apply filters such that fastest (first True) is hit.
        /// </summary>
        /// <param name="uow">unit of work</param>
        /// <param name="query">query to check for existence</param>
        /// <returns>bool existence</returns>
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleEventTemplate> query);

        //Gets templates based on Job
        IEnumerable<ISAPISaleEventTemplate> GetEventTemplatesByJobId(IUnitOfWork uow, int jobId);
        
        /// <summary>
        /// Writes the contents of the sale into the given template within the unit of work. The
        /// template is updated in place, and this method creates no new one.
        /// </summary>
        void Save2Template(IUnitOfWork ds, ISAPISaleEvent saleEvent, ISAPISaleEventTemplate template);

        /// <summary>
        /// Returns flat line projections in place of the whole template aggregate. Note that the
        /// parameter is named as a sale event id.
        /// </summary>
        IEnumerable<ISAPISaleLineProjection> GetSaleEventLines(IUnitOfWork uow, int saleEventId);
    }
}
