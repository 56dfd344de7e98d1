using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for purchase quotes, with query support and a factory for each quote line kind.
    /// </summary>
    public interface IPurchaseQuoteRepository : IRepository<ISAPIPurchaseQuote>, IQueryableRepository<ISAPIPurchaseQuote>
    {
        /// <summary>
        /// Gets a new Purchase quote line instance
        /// </summary>
        ISAPIPurchaseQuoteLine GetNewLine();

        /// <summary>
        /// Gets a new Purchase quote Financial line instance
        /// </summary>
        ISAPIPurchaseQuoteFinancialLine GetNewFinancialLine();

        /// <summary>
        /// Gets a new Purchase quote Freight line instance
        /// </summary>
        ISAPIPurchaseQuoteFreightLine GetNewFreightLine();

        /// <summary>
        /// Gets a new Purchase quote Header Line line instance
        /// </summary>
        ISAPIPurchaseQuoteHeaderLine GetNewHeaderLine();

        /// <summary>
        /// Gets a new Purchase quote Item line instance
        /// </summary>
        ISAPIPurchaseQuoteItemLine GetNewItemLine();

        /// <summary>
        /// Gets a new Purchase quote Sub Total line instance
        /// </summary>
        ISAPIPurchaseQuoteSubTotalLine GetNewSubTotalLine();

        /// <summary>
        /// Gets a new Purchase Quote event instance.
        /// </summary>
        /// <param name="purchaseQuoteTemplate">The purchase quote template.</param>
        /// <returns>
        /// A new Purchase Quote event instance based on a purchase quote template.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="purchaseQuoteTemplate"/> must not be <c>null</c>.</exception>
        ISAPIPurchaseQuote GetNewItem(ISAPIPurchaseQuoteTemplate purchaseQuoteTemplate);

        /// <summary>
        /// Gets a new Purchase quote Adjustment line instance
        /// </summary>
        ISAPIPurchaseQuoteAdjustmentLine GetNewAdjustmentLine();

        /// <summary>
        /// Gets a new Purchase quote miscellaneous line instance
        /// </summary>
        ISAPIPurchaseQuoteMiscellaneousLine GetNewMiscellaneousLine();

        /// <summary>
        /// Gets a new Purchase quote professional line line instance
        /// </summary>
        ISAPIPurchaseQuoteProfessionalLine GetNewProfessionalLine();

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
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIPurchaseQuote> query);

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
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIPurchaseQuote> query);

        /// <summary>
        /// Gets the Purchase quotes count by the given job id.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job id.</param>
        /// <returns>Number of purchase quotes with the given Job Id</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        int GetPurchaseQuotesByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Gets a list of Purchase Quotes By JobId
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="jobId">The job Id.</param>
        /// <returns>
        /// An enumerable of type <see cref="ISAPIPurchaseQuote"/> matching the given Job Id.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="uow"/> must not be <c>null</c>.</exception>
        IEnumerable<ISAPIPurchaseQuote> GetPurchaseQuotesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Applies one document action to every quote id in the sequence. An empty sequence gives
        /// the method nothing to update.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Determines whether a purchase quote of the given supplier has a duplicate supplier invoice, excluding the specified record.
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="supplierId">The supplier id.</param>
        /// <param name="supplierInvoice">The supplier invoice.</param>
        /// <param name="excludeThisRecordId">The exclude this record id.</param>
        /// <param name="eventID">The event identifier if found (else <c>null</c>).</param>
        /// <returns><c>true</c> if a duplicate exists; otherwise, <c>false</c>.</returns>
        bool IsDuplicateSupplierInvoice(IUnitOfWork uow, int supplierId, string supplierInvoice, int excludeThisRecordId, out string eventID);

        /// <summary>
        /// Remove any reference of the specified source template id.
        /// <para>
        /// This is a cleanup required when deleting a purchase quote template with reference by the purchase quote.
        /// </para>
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="sourceTemplateId">The source template identifier.</param>
        void RemovePurchaseQuoteTemplateReferenceBySourceTemplateId(
            IUnitOfWork uow,
            int sourceTemplateId);
    }
}
