using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository of cash receipt events, including one factory for each source a bank deposit line
    /// can come from.
    /// </summary>
    public interface ICashReceiptEventRepository : IRepository<ISAPICashReceiptEvent>
    {
        ISAPICashReceiptEventLine GetNewLine();
        ISAPICashReceiptEventFinanceChargeLine GetNewFinanceChargeLine();
        ISAPICashReceiptEventAdjustmentLine GetNewAdjustmentLine();
        /// <summary>
        /// Builds a receipt from a template, the reverse of Save2Template in the template
        /// repository.
        /// </summary>
        ISAPICashReceiptEvent GetNewItem(ISAPICashReceiptEventTemplate eventTemplate);
        /// <summary>
        /// Each bank deposit factory below makes a line tied to a different source transaction
        /// type, and each kind has its own factory.
        /// </summary>
        ICashReceiptEventBankDepositFromCashReceiptLine GetNewBankDepositFromCashReceiptLine();
        ICashReceiptEventBankDepositFromCashPaymentLine GetNewBankDepositFromCashPaymentLine();
        ICashReceiptEventBankDepositFromSaleLine GetNewBankDepositFromSaleLine();
        ICashReceiptEventBankDepositFromPurchaseLine GetNewBankDepositFromPurchaseLine();
        ICashReceiptEventBankDepositFromGeneralAccountingLine GetNewBankDepositFromGeneralAccountingLine();
        ICashReceiptEventBankDepositFromBuildItemLine GetNewBankDepositFromBuildItemLine();
        ICashReceiptEventBankDepositFromInventoryAdjustmentLine GetNewBankDepositFromInventoryAdjustmentLine();
        ICashReceiptEventBankDepositFromReceivePaymentLine GetNewBankDepositFromReceivePaymentLine();
        ICashReceiptEventBankDepositFromPayRefundLine GetNewBankDepositFromPayRefundLine();
        ICashReceiptEventBankDepositFromPayBillLine GetNewBankDepositFromPayBillLine();
        ICashReceiptEventBankDepositFromReceiveRefundLine GetNewBankDepositFromReceiveRefundLine();


        #region Report

        /// <summary>
        /// Job Report - returns the number of Cash Receipts recorded for the given Job
        /// </summary>
        int GetCashReceiptByJobIdCount(IUnitOfWork uow, int jobId);

        /// <summary>
        /// Returns the receipts themselves; the count method above is the cheaper call when only a
        /// number is needed.
        /// </summary>
        IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByJobId(IUnitOfWork uow, int jobId);
        
        IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByTaxCodeId(IUnitOfWork uow, int taxCodeId);

        /// <summary>
        /// Finds receipts that use a payment method, for example before that method is removed.
        /// </summary>
        IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByPaymentMethodId(IUnitOfWork uow, int paymentMethodId);

        /// <summary>
        /// Get Cash Receipt events in which Pay Refund is included.
        /// </summary>
        IEnumerable<ISAPICashReceiptEvent> GetCashReceiptsByPayRefundIds(
            IUnitOfWork uow, IEnumerable<int> payRefundIds);

        /// <summary>
        /// Abstracts to generic GetItemCount(IUnitOfWork ds, IExecutableQuery q) method
        /// </summary>
        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPICashReceiptEvent> query);

        #endregion

        /// <summary>
        /// Tells if the event already sits in a bank deposit.
        /// </summary>
        bool IsIncludedInBankDeposit(IUnitOfWork uow, ISAPIBusinessEvent be);
        /// <summary>
        /// Removes links from other records that name this event as their reversal.
        /// </summary>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
        /// <summary>
        /// Transfer-money deposit lines are created here, apart from the other deposit factories
        /// above.
        /// </summary>
        ICashReceiptEventBankDepositFromTransferMoneyLine GetNewBankDepositFromTransferMoneyLine();
        /// <summary>
        /// Returns a bool, where the cheque version in the payment repository returns a nullable
        /// int.
        /// </summary>
        bool UpdateReceiptAlreadyPrinted(IUnitOfWork uow, int eventId, string receiptNumber);

        /// <summary>
        /// Updates a batch of cash receipt events' document actions.
        /// </summary>
        /// <param name="uow">Current unit of work.</param>
        /// <param name="eventIds">IDs of cash receipts events to update.</param>
        /// <param name="documentActionPerformed">Document action to perform on the cash receipt events.</param>
        void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds,
                                  DocumentAction documentActionPerformed);

        /// <summary>
        /// Tells if a cash receipt has any sub-transactions included in a refund event.
        /// </summary>
        bool HasAnySubTransactionsForRefund(IUnitOfWork uow, int refundEventId);
    }
}
