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
    /// Repository for sale quotes and discount quotes. A quote can be started empty or from a quote
    /// template.
    /// </summary>
    public interface ISaleQuoteRepository : IRepository<ISAPISaleQuote>, IQueryableRepository<ISAPISaleQuote>
    {
        /// <summary>
        /// Each GetNew*Line method returns an unsaved line of one kind for the caller to attach to
        /// a quote.
        /// </summary>
        ISAPISaleQuoteLine GetNewLine();
        ISAPISaleQuoteItemLine GetNewItemLine();
        ISAPISaleQuoteFinancialLine GetNewFinancialLine();
        ISAPISaleQuoteFreightLine GetNewFreightLine();
        ISAPISaleQuoteSubTotalLine GetNewSubTotalLine();
        ISAPISaleQuoteHeaderLine GetNewHeaderLine();
        ISAPISaleQuoteTimeBillingLine GetNewTimeBillingLine();
        ISAPISaleQuoteMiscellaneousLine GetNewMiscellaneousLine();
        ISAPISaleQuoteProfessionalLine GetNewProfessionalLine();

        /// <summary>
        /// Gets an aggregate root object instance not concretely persisted.
        /// </summary>
        /// <param name="eventTemplate">New sale quote will be created form the given template</param>
        /// <remarks>
        /// This method is primarily used by code to help create aggregates.
        /// </remarks>
        /// <returns>
        /// A new instance of an aggregate root object.
        /// </returns>
        ISAPISaleQuote GetNewItem(ISAPISaleQuoteTemplate eventTemplate);
        
        /// <summary>
        /// Returns an unsaved adjustment line, as the order repository does.
        /// </summary>
        ISAPISaleQuoteAdjustmentLine GetNewAdjustmentLine();

        /// <summary>
        /// Gets the total count of objects matching the query provided.
        /// </summary>
        /// <param name="ds">The unit of work in which to perform the operation.</param>
        /// <param name="query">An executable query of IAggregateRoots</param>
        /// <returns>The number of expected objects to be returned by the query.</returns>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPISaleQuote> query);

        /// <summary>
        /// Returns the latest valid display id for saleQuote
        /// </summary>
        /// <param name="uow"></param>
        /// <returns></returns>
        IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow);

        /// <summary>
        /// Applies Query filters to return the first truthy value for query specified by key filter.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleQuote> query);

        /// <summary>
        /// Returns the total number of sale quotes owned by job
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        int GetSaleQuotesByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns a list of sale quotes that have been allocated to job
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        IEnumerable<ISAPISaleQuote> GetSaleQuotesByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Records a document action on every listed quote in one call.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed);

        /// <summary>
        /// Gets the all sales quote belonging to an activity slip transaction id.
        /// </summary>
        /// <param name="unitOfWork">The unit of work in which to perform the operation</param>
        /// <param name="activitySlipTransactionId">The activity slip transaction id</param>
        /// <returns>The all sales quote which is using the activity slip</returns>
        IEnumerable<ISAPISaleQuote> GetSaleQuotesByActivitySlipTransactionId(IUnitOfWork unitOfWork, int activitySlipTransactionId);
        
        /// <summary>
        /// Determines whether there is already a Customer Quote or Discount Quote Event identified by the event id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <returns>True if a Sale/Discount Quote event already exists, otherwise false.</returns>
        bool EventIdExists(IUnitOfWork uow, string eventId);

        /// <summary>
        /// Determines whether there is already a Sale or Discount Sale Quote Event identified by the event id provided, not
        /// including the record with the specified id provided.
        /// </summary>
        /// <param name="uow">The Unit of Work to use</param>
        /// <param name="eventId">The identifier for the event in question.</param>
        /// <param name="excludeThisRecordId">Don't match any records that have this id</param>
        /// <returns>True if a Sale Quote Event already exists, otherwise false.</returns>
        bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId);

        /// <summary>
        /// Returns a string from the matching quote when another quote for the card uses the same
        /// customer reference, otherwise null. Pass the id of the quote being edited to exclude it.
        /// </summary>
        string GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = default(int?));
        /// <summary>
        /// Remove sale quote template reference from sale quote where the reference id is to the supplied value
        /// Does not remove the sale quote itself and does not result in an unsaved change.
        /// </summary>
        /// <param name="uow">Unit of work in which to perform the operation.</param>
        /// <param name="sourceTemplateId">Id to remove reference to</param>
        void RemoveSaleQuoteTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId);

        /// <summary>
        /// Returns flat line projections in place of the whole quote aggregate.
        /// </summary>
        IEnumerable<ISAPISaleLineProjection> GetSaleQuoteLines(IUnitOfWork uow, int templateId);
    }
}
