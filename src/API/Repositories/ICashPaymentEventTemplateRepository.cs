/*
 * Declares storage for cash payment templates: new templates and lines, copying an event into a
 * template, lookup by job, and count and existence checks over executable queries.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICashPaymentEventTemplateRepository : IRepository<ISAPICashPaymentEventTemplate>
    {
        ISAPICashPaymentEventLineTemplate GetNewLine();
        ISAPICashPaymentEventFinanceChargeLineTemplate GetNewFinanceChargeLine();
        ISAPICashPaymentEventTemplate GetNewItem(ISAPICashPaymentEvent cashPaymentEvent);
        /// <summary>
        /// Save2Template writes from a source event into a template the caller passes in, within a
        /// unit of work.
        /// </summary>
        void Save2Template(IUnitOfWork ds, ISAPICashPaymentEvent source, ISAPICashPaymentEventTemplate template);

        IEnumerable<ISAPICashPaymentEventTemplate> GetCashPaymentTemplateByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// GetItemCount and HasAnyItems below take the same executable query type.
        /// </summary>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPICashPaymentEventTemplate> query);

        /// <summary>
        /// Tells if a query contains any items.
        /// </summary>
        bool HasAnyItems(IUnitOfWork ds, IExecutableQuery<ISAPICashPaymentEventTemplate> query);
    }
}
