using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase quote templates. A template can be made from an existing purchase
    /// quote, and there is a factory for each template line kind.
    /// </summary>
    public interface IPurchaseQuoteTemplateRepository : IRepository<ISAPIPurchaseQuoteTemplate>, IQueryableRepository<ISAPIPurchaseQuoteTemplate>
    {
        /// <summary>
        /// Gets a new Purchase quote template line instance
        /// </summary>
        ISAPIPurchaseQuoteLineTemplate GetNewLine();

        /// <summary>
        /// Gets a new Purchase quote template Financial line instance
        /// </summary>
        ISAPIPurchaseQuoteFinancialLineTemplate GetNewFinancialLine();

        /// <summary>
        /// Gets a new Purchase quote template Freight line instance
        /// </summary>
        ISAPIPurchaseQuoteFreightLineTemplate GetNewFreightLine();

        /// <summary>
        /// Gets a new Purchase quote template miscellaneous line instance
        /// </summary>
        ISAPIPurchaseQuoteMiscellaneousLineTemplate GetNewMiscellaneousLine();

        /// <summary>
        /// Gets a new Purchase quote template professional line line instance
        /// </summary>
        ISAPIPurchaseQuoteProfessionalLineTemplate GetNewProfessionalLine();

        /// <summary>
        /// Gets a new Purchase quote template Header Line line instance
        /// </summary>
        ISAPIPurchaseQuoteHeaderLineTemplate GetNewHeaderLine();

        /// <summary>
        /// Gets a new Purchase quote template Item line instance
        /// </summary>
        ISAPIPurchaseQuoteItemLineTemplate GetNewItemLine();

        /// <summary>
        /// Gets a new Purchase quote template Sub Total line instance
        /// </summary>
        ISAPIPurchaseQuoteSubTotalLineTemplate GetNewSubTotalLine();

        /// <summary>
        /// Gets a new Purchase Quote template instance.
        /// </summary>
        /// <param name="purchaseQuote">The purchase quote.</param>
        /// <returns>A new Purchase Quote template based on the purchase quote.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseQuote"/> must not be <c>null</c>.</exception>
        ISAPIPurchaseQuoteTemplate GetNewItem(ISAPIPurchaseQuote purchaseQuote);

        /// <summary>
        /// Gets a count of all items for the given query
        /// </summary>
        /// <param name="ds">The unit of work.</param>
        /// <param name="query">The query.</param>
        /// <returns>Number of items.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseQuoteTemplate> query);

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
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuoteTemplate> query);

        /// <summary>
        /// Gets a list of Purchase Quote Templates By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>
        /// An enumerable list with items of the type <see cref="ISAPIPurchaseQuoteTemplate" /> matching the given Job Id.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        System.Collections.Generic.IEnumerable<ISAPIPurchaseQuoteTemplate> GetQuoteTemplatesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Writes the given purchase quote into the given template within the unit of work. Both
        /// the quote and the template are supplied by the caller.
        /// </summary>
        void Save2Template(IUnitOfWork ds, ISAPIPurchaseQuote purchaseQuote, ISAPIPurchaseQuoteTemplate template);
    }
}
