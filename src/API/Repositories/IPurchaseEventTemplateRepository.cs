using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase event templates. A template can be made from an existing purchase
    /// event, and there is a factory for each template line kind.
    /// </summary>
    public interface IPurchaseEventTemplateRepository : IRepository<ISAPIPurchaseEventTemplate>, IQueryableRepository<ISAPIPurchaseEventTemplate>
    {
        /// <summary>
        /// Gets a new instance of the Purchase event template from a Purchase event instance
        /// </summary>
        /// <param name="purchaseEvent">A Purchase event instance</param>
        /// <returns>An instance of <see cref="ISAPIPurchaseEventTemplate"/></returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseEvent"/> cannot be <c>null</c>.</exception>
        ISAPIPurchaseEventTemplate GetNewItem(ISAPIPurchaseEvent purchaseEvent);

        /// <summary>
        /// Creates a generic template line. The typed factories that follow create item, freight,
        /// miscellaneous, professional, header and subtotal template lines. The template set has no
        /// historical line, unlike the purchase event repository.
        /// </summary>
        ISAPIPurchaseEventLineTemplate GetNewLine();
        /// <summary>
        /// Creates a new item line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventItemLineTemplate GetNewItemLine();
        /// <summary>
        /// Creates a new freight line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventFreightLineTemplate GetNewFreightLine();
        /// <summary>
        /// Creates a new miscellaneous line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventMiscellaneousLineTemplate GetNewMiscellaneousLine();
        /// <summary>
        /// Creates a new professional line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventProfessionalLineTemplate GetNewProfessionalLine();
        /// <summary>
        /// Creates a new header line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventHeaderLineTemplate GetNewHeaderLine();
        /// <summary>
        /// Creates a new subtotal line for a purchase event template.
        /// </summary>
        ISAPIPurchaseEventSubTotalLineTemplate GetNewSubTotalLine();

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>Number of items.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseEventTemplate> query);

        /// <summary>
        /// Determines whether there is any items persisted matching the given query.
        /// </summary>
        /// <param name="ds">The DS.</param>
        /// <param name="query">The query.</param>
        /// <returns>
        ///   <c>true</c> if any items persisted; otherwise, <c>false</c>.
        /// </returns>
        bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseEventTemplate> query);

        /// <summary>
        /// Gets a list of Purchase Templates By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>An enumerable of type <see cref="ISAPIPurchaseEventTemplate"/> matching the given Job Id.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        System.Collections.Generic.IEnumerable<ISAPIPurchaseEventTemplate> GetPurchaseTemplatesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Writes the given purchase event into the given template within the unit of work. Both
        /// the event and the template are supplied by the caller.
        /// </summary>
        void Save2Template(IUnitOfWork ds, ISAPIPurchaseEvent purchaseEvent,
            ISAPIPurchaseEventTemplate template);
    }
}
