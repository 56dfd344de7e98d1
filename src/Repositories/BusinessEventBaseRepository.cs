/*
 * Static helpers shared by the business event repositories, each working through the unit of work.
 * GetEventTypeById reads one event's type with a Dapper query.
 * RemoveEventTemplateReferenceBySourceTemplateId runs a bulk update built from embedded SQL.
 * UpdateReportableStatus sets the taxable payments reporting flag on cash payment events, grouping
 * the payments by their flag and updating them in blocks of 200 ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Compliance;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class BusinessEventBaseRepository<TIEvent> : Repository<TIEvent>
        where TIEvent : class, IAggregateRoot, IBusinessEventBase
    {
        protected BusinessEventBaseRepository(IProductProfile profile) : base(profile) { }

        public static BusinessEventOfType GetEventTypeById(IUnitOfWork uow, int eventRecordId)
        {
            var conn = uow.Connection;
            // Dapper binds the Id property of this anonymous object to the query parameter of the
            // same name.
            var eventId = new { Id = eventRecordId };

            // When no row matches, FirstOrDefault returns the default BusinessEventOfType value,
            // so a missing event does not raise an error.
            var eventTypeCode = conn.Query<BusinessEventOfType>(SqlQueries.Init(conn).BusinessEvent_SelectTypeByRecordId, eventId).FirstOrDefault();

            return eventTypeCode;
        }

        /// <summary>
        /// Remove all business event templates references to the source template.
        /// This is a blind update and only should be called when
        /// the source template has been deleted from the database.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="sourceTemplateId"></param>
        public static void RemoveEventTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
        {
            var filter = SqlEmbeddedQueries.Init(uow.Connection).BusinessEvent_Update_Filter;
            var operations = new[] { SqlEmbeddedQueries.Init(uow.Connection).BusinessEvent_Update_Operation };

            var args = new { SourceTemplateId = sourceTemplateId };
            uow.ExecuteUpdate<BusinessEvent>(operations, filter, args);
        }
        /// <summary>
        /// Updates the reportable status for the supplied transactions
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="reportablePayments"></param>
        public static void UpdateReportableStatus(IUnitOfWork uow, IEnumerable<IReportablePaymentDTO> reportablePayments)
        {
            // Both lists are materialized and each payment goes into exactly one of them; for
            // flags true, false, true the first list gets two items and the second gets one.
            var reportableTransactions = reportablePayments.Where(a => a.TaxablePaymentsReporting).ToList();
            var notReportableTransactions = reportablePayments.Where(a => !a.TaxablePaymentsReporting).ToList();

            // Each group is written with its own flag, so every record gets the value its DTO
            // carries; an empty group makes no database call.
            UpdateReportableStatus(uow, reportableTransactions, true);
            UpdateReportableStatus(uow, notReportableTransactions, false);

        }
        /// <summary>
        /// Updates the supplied transactions with the specified status
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="transactions"></param>
        /// <param name="status"></param>
        private static void UpdateReportableStatus(IUnitOfWork uow, List<IReportablePaymentDTO> transactions, bool status)
        {
            //If there are no ids return
            if (!transactions.Any()) { return; }

            // For example, 450 transactions split into blocks of 200, 200 and 50, which gives
            // three UpdateSet calls.
            foreach (var block in transactions.Split(200))
            {
                ItemSetSpecifier<CashPaymentEvent, int> bs = new ItemSetSpecifier<CashPaymentEvent, int>()
                {
                    PropertySelector = x => x.RecordID,
                    Values = block.Select(a => a.Id),
                    IncludeItems = true
                };

                // Only the TaxablePaymentsReporting column is assigned, on CashPaymentEvent rows
                // whose RecordID is in this block.
                uow.UpdateSet<BusinessEvent, CashPaymentEvent, int>(
                    null,
                    bs,
                    new ColumnAssignment<CashPaymentEvent, bool?>(x => x.TaxablePaymentsReporting, status, uow.Connection));
            }
        }
    }
}
