namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.API.Compliance;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
    using VALNEVIK.Huxley.Services.API.Entities;
    using System.Linq;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.Resources;
    using Dapper;

    public class BusinessEventRepository<TIEvent, TILine> : Repository<TIEvent>
        where TIEvent : class, IAggregateRoot, IBusinessEventBase
        where TILine : ISAPIBusinessEventLine

    {
        /// <summary>
        /// Protected, so only derived repositories can be created; the static helpers are called
        /// without an instance.
        /// </summary>
        protected BusinessEventRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Identify if the event is a TimeBilling event in select distinckt card to identify
        /// loaded service card ids in Load PO, InvoicePayment, CustomerPayment screenes.
        /// </summary>
        public static BusinessEventOfType GetEventTypeById(IUnitOfWork uow, int eventRecordId)
        {
            // The unit of work must be a LINQ to SQL DataContext; otherwise this cast throws.
            // Dapper runs the query on that context's connection.
            var c = ((System.Data.Linq.DataContext)uow).Connection;
            // Returns null when no event has this record id.
            return c.Query<BusinessEventOfType>(SqlQueries.BusinessEvent_SelectTypeByRecordId, new { BusinessEventRecordId = eventRecordId }).FirstOrDefault();
        }

        /// <summary>
        /// Remove relationship to any template that has the given template as it's source template
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="sourceTemplateId">ID of the source template</param>
        public static void RemoveEventTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
        {
            // This clears SourceTemplateId on every BusinessEvent that points at the template, in
            // one statement. The template row itself is left in place.
            uow.ExecuteUpdate<BusinessEvent>(new[] { "[SourceTemplateId] = NULL" }, "[SourceTemplateId] = @pSourceTemplateId", new { pSourceTemplateId = sourceTemplateId });
        }

        /// <summary>
        /// Updates the report status for each payment event in the <paramref name="reportablePayments"/> parameter.
        /// </summary>
        /// <param name="uow">Unit of Work</param>
        /// <param name="reportablePayments">CashPaymentEvents that are/are not reportable and need the reportable status updated</param>
        public static void UpdateReportableStatus(IUnitOfWork uow, IEnumerable<IReportablePaymentDTO> reportablePayments)
        {
            // Each list is materialized once, so the split and the batches below do not
            // re-enumerate reportablePayments. Every payment lands in exactly one of the two
            // lists, because the flag is a plain bool.
            var taxable = reportablePayments.Where(a => a.TaxablePaymentsReporting).ToList();
            var nonTaxable = reportablePayments.Where(a => a.TaxablePaymentsReporting == false).ToList();

            UpdateReportableStatus(uow, taxable, true);
            UpdateReportableStatus(uow, nonTaxable, false);
        }

        /// <summary>
        /// Updates the report status for each item in the <paramref name="transactions"/> paramater to <paramref name="status"/>
        /// </summary>
        /// <param name="uow">The uow to act on.</param>
        /// <param name="transactions">The events to update</param>
        /// <param name="status">The new value for TaxablePaymentsReporting</param>
        private static void UpdateReportableStatus(IUnitOfWork uow, List<IReportablePaymentDTO> transactions, bool status)
        {
            // With an empty list there is nothing to update, so no statement is issued at all.
            if (!transactions.Any())
            {
                return;
            }

            /* Limit set size to 200 because that's performant in limited testing */
            foreach (var subset in transactions.Split(200))
            {
                // IncludeItems = true restricts the update to the RecordIDs in this subset, so
                // each batch touches at most 200 rows.
                var updateMe = new ItemSetSpecifier<CashPaymentEvent, int>()
                {
                    PropertySelector = x => x.RecordID,
                    Values = subset.Select(a => a.Id),
                    IncludeItems = true
                };

                // The first argument is null, so only the item set selects rows. Every selected
                // row gets the same status value, which is why taxable and non-taxable payments
                // are written in separate calls.
                uow.UpdateSet<BusinessEvent, CashPaymentEvent, int>(
                    null,
                    updateMe,
                    new object[] { // TaxablePaymentsReporting = @status
                        new ColumnAssignment<CashPaymentEvent, bool>(x => (bool)x.TaxablePaymentsReporting, status)
                    });
            }
        }
    }
}
