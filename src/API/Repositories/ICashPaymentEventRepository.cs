/*
 * Defines data access for cash payment events: factories for new events and their many line kinds,
 * writes run inside a unit of work, and report and validation queries. The factories take no unit
 * of work, while the reads and writes do. The Report region groups lookups by job, tax code,
 * payment and pay refund, plus counts, duplicate checks and refund checks.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICashPaymentEventRepository : IRepository<ISAPICashPaymentEvent>
    {
        /// <summary>
        /// Of the factories, only GetNewItem further down takes an argument, a cash payment event
        /// template.
        /// </summary>
        ISAPICashPaymentEventLine GetNewLine();
        ISAPICashPaymentEventFinanceChargeLine GetNewFinanceChargeLine();
        ICashPaymentEventElectronicPaymentFromCashPaymentLine GetNewElectronicPaymentFromCashPaymentLine();
        ICashPaymentEventElectronicPaymentFromPayBillLine GetNewElectronicPaymentFromPayBillLine();
        ICashPaymentEventElectronicPaymentFromEmployeePaymentLine GetNewElectronicPaymentFromEmployeePaymentLine();
        ICashPaymentEventElectronicPaymentFromPayLiabilityLine GetNewElectronicPaymentFromPayLiabilityLine();
        ISAPICashPaymentEvent GetNewItem(ISAPICashPaymentEventTemplate eventTemplate);
        ISAPICashPaymentEventAdjustmentLine GetNewAdjustmentLine();
        /// <summary>
        /// ReimburseExpenses and UnReimburseExpenses both address one line of one event through the
        /// pair of event ID and line ID.
        /// </summary>
        void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId);
        void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId);
        /// <summary>
        /// Applies a single document action to a whole batch of events given by their IDs.
        /// </summary>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds,
                                  DocumentAction documentActionPerformed);
        /// <summary>
        /// Returns a nullable int, so a caller must handle a missing value as well as a number.
        /// </summary>
        int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber);

        #region Report

        IEnumerable<ISAPICashPaymentEvent> GetCashPaymentByJobId(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Job Report - returns the number of Cash Payments recorded for the given Job
        /// </summary>
        int GetCashPaymentByJobIdCount(IUnitOfWork uow, int jobId);

        IEnumerable<ISAPICashPaymentEvent> GetCashPaymentByTaxCodeId(IUnitOfWork uow, int taxCodeId);

        /// <summary>
        /// Counts the results of an executable query; the parameter is named ds here but has the
        /// same unit of work type as uow elsewhere.
        /// </summary>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPICashPaymentEvent> query);

        /// <summary>
        /// eventId is a string here, unlike the int event IDs elsewhere, and thisRecordId is
        /// nullable.
        /// </summary>
        bool IsDuplicateCashPaymentEvent(IUnitOfWork ds, string eventId, int? thisRecordId);
        bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate);
        bool IsIncludedInElectronicPayment(IUnitOfWork uow, ISAPIBusinessEvent be);
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);

        /// <summary>
        /// Get Cash payment events in which Pay Refund is included.
        /// </summary>
        IEnumerable<ISAPICashPaymentEvent> GetCashPaymentsByPayRefundIds(IUnitOfWork uow, IEnumerable<int> payRefundIds);

        /// <summary>
        /// Counterpart to the pay-refund lookup above, selecting events by a set of payment IDs.
        /// </summary>
        IEnumerable<ISAPICashPaymentEvent> GetCashPaymentsByPaymentIds(IUnitOfWork uow, IEnumerable<int> paymentIds);

        /// <summary>
        /// Tells if a cash payment has any sub-transactions included in a refund event.
        /// </summary>
        bool HasAnySubTransactionsForRefund(IUnitOfWork uow, int refundEventId);

        #endregion
    }
}
