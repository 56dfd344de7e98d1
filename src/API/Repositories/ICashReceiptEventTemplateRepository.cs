/*
 * Mirrors the cash payment template contract for cash receipts: factories for templates and their
 * lines, copying a receipt event into a template, lookup by job ID, and count and existence checks
 * over an executable query.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICashReceiptEventTemplateRepository : IRepository<ISAPICashReceiptEventTemplate>
    {
        ISAPICashReceiptEventLineTemplate GetNewLine();
        ISAPICashReceiptEventFinanceChargeLineTemplate GetNewFinanceChargeLine();
        /// <summary>
        /// Builds a new template from a cash receipt event, whereas Save2Template below writes into
        /// a template the caller already holds.
        /// </summary>
        ISAPICashReceiptEventTemplate GetNewItem(ISAPICashReceiptEvent cashReceiptEvent);
        void Save2Template(IUnitOfWork ds, ISAPICashReceiptEvent source, 
                                ISAPICashReceiptEventTemplate template);

        /// <summary>
        /// Retrieve all cash receipt event templates with a specific job ID.
        /// </summary>
        IEnumerable<ISAPICashReceiptEventTemplate> GetCashReceiptTemplateByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns a full count; HasAnyItems is the yes-or-no form over the same query type.
        /// </summary>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPICashReceiptEventTemplate> query);

        /// <summary>
        /// Tells if a query contains any items.
        /// </summary>
        bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPICashReceiptEventTemplate> query);
    }
}
