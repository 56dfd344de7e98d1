/*
 * Stores and queries cash receipt events through a unit of work, always narrowing the shared
 * BusinessEvent table to CashReceiptEvent rows. Insert and Update put an event's lines through
 * OrderList before the base repository writes them. The GetNew methods pass straight through to
 * the factory taken from the base class in the constructor. Lookups build LINQ filters over events
 * and their lines, and bulk changes use UpdateSet with column assignments instead of loading
 * entities. The class also takes part in combining accounts and cards, in starting a new financial
 * year, and in tracking document delivery and receipt printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Besides the cash receipt repository contract, it implements the combine and
    /// new-financial-year interfaces explicitly, so those three operations can only be called
    /// through those interfaces.
    /// </summary>
    public class CashReceiptEventRepository : BusinessEventBaseRepository<ISAPICashReceiptEvent>, ICashReceiptEventRepository, ICombineAccounts, ICombineCards, IStartNewFinancialYear
    {
        /// <summary>
        /// Set once in the constructor and used by every GetNew method to create blank events and
        /// lines.
        /// </summary>
        private readonly ICashReceiptEventFactory _factory;

        public CashReceiptEventRepository(IProductProfile profile)
            : base(profile)
        {
            // The base constructor has already run with the profile at this point. The explicit
            // cast throws InvalidCastException if GetFactory returns an object that is not an
            // ICashReceiptEventFactory.
            _factory = (ICashReceiptEventFactory)GetFactory();
        }

        public override void Insert(IUnitOfWork uow, ISAPICashReceiptEvent aggregate)
        {
            // The lines go through OrderList before the base insert, so whatever it sets on them
            // is already in place when they are written. Cast<IOrderedItem> throws during
            // enumeration if any line does not implement IOrderedItem.
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Insert(uow, aggregate);
        }

        public override void Update(IUnitOfWork uow, ISAPICashReceiptEvent aggregate)
        {
            // Uses the same ordering step as Insert, so lines that were added or moved during
            // editing are handled the same way before the update.
            RepositoryBase.OrderList(aggregate.Lines.Cast<IOrderedItem>());
            base.Update(uow, aggregate);
        }

        #region ICashReceiptEventRepository Members

        /// <summary>
        /// The GetNew methods below hold no logic of their own; each returns whatever the factory
        /// gives for that line or event kind.
        /// </summary>
        public ISAPICashReceiptEventLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPICashReceiptEventFinanceChargeLine GetNewFinanceChargeLine()
        {
            return _factory.GetNewFinanceChargeLine();
        }

        public ISAPICashReceiptEventAdjustmentLine GetNewAdjustmentLine()
        {
            return _factory.GetNewAdjustmentLine();
        }

        public ISAPICashReceiptEvent GetNewItem(ISAPICashReceiptEventTemplate eventTemplate)
        {
            return _factory.GetNewItem(eventTemplate);
        }

        /// <summary>
        /// Each bank deposit line kind created here matches one source event type that
        /// IsIncludedInBankDeposit checks.
        /// </summary>
        public ICashReceiptEventBankDepositFromCashReceiptLine GetNewBankDepositFromCashReceiptLine()
        {
            return _factory.GetNewBankDepositFromCashReceiptLine();
        }

        public ICashReceiptEventBankDepositFromCashPaymentLine GetNewBankDepositFromCashPaymentLine()
        {
            return _factory.GetNewBankDepositFromCashPaymentLine();
        }

        public ICashReceiptEventBankDepositFromSaleLine GetNewBankDepositFromSaleLine()
        {
            return _factory.GetNewBankDepositFromSaleLine();
        }

        public ICashReceiptEventBankDepositFromPurchaseLine GetNewBankDepositFromPurchaseLine()
        {
            return _factory.GetNewBankDepositFromPurchaseLine();
        }

        public ICashReceiptEventBankDepositFromGeneralAccountingLine
            GetNewBankDepositFromGeneralAccountingLine()
        {
            return _factory.GetNewBankDepositFromGeneralAccountingLine();
        }

        public ICashReceiptEventBankDepositFromBuildItemLine GetNewBankDepositFromBuildItemLine()
        {
            return _factory.GetNewBankDepositFromBuildItemLine();
        }

        public ICashReceiptEventBankDepositFromInventoryAdjustmentLine
            GetNewBankDepositFromInventoryAdjustmentLine()
        {
            return _factory.GetNewBankDepositFromInventoryAdjustmentLine();
        }

        public ICashReceiptEventBankDepositFromReceivePaymentLine
            GetNewBankDepositFromReceivePaymentLine()
        {
            return _factory.GetNewBankDepositFromReceivePaymentLine();
        }

        public ICashReceiptEventBankDepositFromPayRefundLine
            GetNewBankDepositFromPayRefundLine()
        {
            return _factory.GetNewBankDepositFromPayRefundLine();
        }

        public ICashReceiptEventBankDepositFromPayBillLine
            GetNewBankDepositFromPayBillLine()
        {
            return _factory.GetNewBankDepositFromPayBillLine();
        }

        public ICashReceiptEventBankDepositFromReceiveRefundLine
            GetNewBankDepositFromReceiveRefundLine()
        {
            return _factory.GetNewBankDepositFromReceiveRefundLine();
        }

        public ICashReceiptEventBankDepositFromTransferMoneyLine
            GetNewBankDepositFromTransferMoneyLine()
        {
            return _factory.GetNewBankDepositFromTransferMoneyLine();
        }

        /// <summary>
        /// Counts receipts, not lines. A receipt with three lines on job 7 adds one to the result
        /// for jobId 7.
        /// </summary>
        public int GetCashReceiptByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return
                uow.GetTable<BusinessEvent>()
                   .OfType<CashReceiptEvent>()
                   .Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Returns an unexecuted query, so the database is read each time the result is enumerated,
        /// and only while the unit of work is usable.
        /// </summary>
        public IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>()
                   .OfType<CashReceiptEvent>()
                   .Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByTaxCodeId(IUnitOfWork uow, int taxCodeId)
        {
            return uow.GetTable<BusinessEvent>()
                .OfType<CashReceiptEvent>()
                .Where(s => s.BusinessEventLine.Any(l => l.TaxTransaction.TaxCodeId == taxCodeId));
        }

        /// <summary>
        /// Filters on the receipt's payment details, not on its lines.
        /// </summary>
        public IEnumerable<ISAPICashReceiptEvent> GetCashReceiptByPaymentMethodId(IUnitOfWork uow, int paymentMethodId)
        {
            return uow.GetTable<BusinessEvent>()
                .OfType<CashReceiptEvent>()
                .Where(i => i.PaymentDetails.PaymentMethodId == paymentMethodId);
        }

        public IEnumerable<ISAPICashReceiptEvent> GetCashReceiptsByPayRefundIds(
            IUnitOfWork uow, IEnumerable<int> payRefundIds)
        {
            // Rows with no linked refund are removed before .Value is read in the next filter. If
            // payRefundIds is empty, no receipt matches.
            return uow.GetTable<BusinessEvent>()
                .OfType<CashReceiptEvent>()
                .Where(i => i.LinkedRefundId != null)
                .Where(i => payRefundIds.Contains(i.LinkedRefundId.Value));
        }

        /// <summary>
        /// The query object applies its own filtering or shaping to a source that already holds
        /// only cash receipts.
        /// </summary>
        public IEnumerable<ISAPICashReceiptEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPICashReceiptEvent> query)
        {
            var temp = uow.GetTable<BusinessEvent>()
                           .OfType<CashReceiptEvent>();
            IEnumerable<ISAPICashReceiptEvent> items = query.DoQuery(temp);
            return items;
        }

        /// <summary>
        /// Reports whether a saved event is already referenced by a bank deposit line on some cash
        /// receipt. Each branch checks one deposit line type, matching OriginalEventId to the
        /// event's id. For example, a sale event with Id 42 returns true if any
        /// CashReceiptEventBankDepositFromSaleLine has OriginalEventId 42.
        /// </summary>
        public bool IsIncludedInBankDeposit(IUnitOfWork uow, ISAPIBusinessEvent be)
        {
            int evtId = be.Id;
            // A new, unsaved id cannot be referenced by any stored line, so the method answers
            // without a query.
            if (evtId.IsNew())
            {
                return false;
            }

            // The type checks run in this order and the first one that matches returns. If an
            // event implemented more than one of these interfaces, only the first matching deposit
            // line type would be searched.
            if (be is ISAPICashReceiptEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromCashReceiptLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPICashPaymentEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromCashPaymentLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPISaleEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromSaleLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIPurchaseEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromPurchaseLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIGeneralAccountingEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromGeneralAccountingLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIBuildItemEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromBuildItemLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIInventoryAdjustmentEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromInventoryAdjustmentLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIReceivePaymentEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromReceivePaymentLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIPayRefundEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromPayRefundLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIPayBillEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromPayBillLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPIReceiveRefundEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromReceiveRefundLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }
            if (be is ISAPITransferMoneyEvent)
            {
                var count =
                    uow.GetTable<BusinessEventLine>()
                       .OfType<CashReceiptEventBankDepositFromTransferMoneyLine>()
                       .Any(i => i.OriginalEventId == evtId);
                return count;
            }

            // Event types with no matching deposit line kind are reported as not included.
            return false;
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // A single set-based update sets ReversalBusinessEventId to null on every cash receipt
            // that points at eventId, without loading any of them.
            uow.UpdateSet<BusinessEvent, CashReceiptEvent>(
                 x => x.ReversalBusinessEventId == eventId,
                 new ColumnAssignment<CashReceiptEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection));
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPICashReceiptEvent> query)
        {
            IQueryable<CashReceiptEvent> temp = uow.GetTable<BusinessEvent>()
                           .OfType<CashReceiptEvent>();
            // The counting counterpart of GetItems: the same cash-receipt-only source, with the
            // count taken by the query object.
            return query.DoQueryCount(temp);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<CashReceiptEvent, CashReceiptEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Moves every cash receipt from the secondary card to the primary card in one update.
            // Receipts with other card ids are left alone.
            unitOfWork.UpdateSet<BusinessEvent, CashReceiptEvent>(
                x => x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<CashReceiptEvent, int?>(x => x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            StartNewFinancialYear.StartNewFinancialYearForEvents<CashReceiptEvent>(unitOfWork, startOfNewFinancialYear);
        }

        /// <summary>
        /// Loads only the id, the two delivery columns and the printed flag for the given ids. Ids
        /// with no matching cash receipt are skipped. For each receipt it fills in missing delivery
        /// values, asks DocumentActionHelper for the next pair of values, and writes both back.
        /// </summary>
        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            var cashReceiptEvents = uow.GetTable<BusinessEvent>()
                .OfType<CashReceiptEvent>()
                .Where(e => eventIds.Contains(e.RecordID))
                .Select(e => new
                {
                    e.RecordID,
                    e.DeliveryIntention,
                    e.DeliveryAction,
                    e.ReceiptPrinted
                })
                .ToList();
            foreach (var cashReceiptEvent in cashReceiptEvents)
            {
                int? deliveryIntention = cashReceiptEvent.DeliveryIntention;
                int? deliveryAction = cashReceiptEvent.DeliveryAction;
                // If both values are null, the action becomes 0. The intention becomes 1 when the
                // receipt is not marked printed (a null flag counts as not printed), otherwise 0.
                // For example, both null and printed true give intention 0 and action 0. Unlike
                // the other branch, the action stays 0 here even when the receipt is printed.
                if (deliveryAction == deliveryIntention && deliveryAction == null)
                {
                    deliveryAction = 0;
                    deliveryIntention = deliveryIntention ?? (!cashReceiptEvent.ReceiptPrinted.GetValueOrDefault() ? 1 : 0);
                }
                else
                {
                    // Only the missing value is derived. A missing action is 1 when printed, else
                    // 0, and a missing intention is the opposite. For example, intention null,
                    // action set and printed false give intention 1.
                    deliveryAction = deliveryAction ?? (cashReceiptEvent.ReceiptPrinted.GetValueOrDefault() ? 1 : 0);
                    deliveryIntention = deliveryIntention ?? (!cashReceiptEvent.ReceiptPrinted.GetValueOrDefault() ? 1 : 0);
                }
                // Both nullable values are set by this point, so .Value cannot throw. The ints are
                // cast to DocumentAction even if they do not match a named member.
                var newDocumentActions =
                    DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)deliveryIntention.Value,
                        (DocumentAction)deliveryAction.Value);
                // Item1 is written to DeliveryIntention and Item2 to DeliveryAction. One UpdateSet
                // runs per receipt, so n receipts mean n separate updates.
                uow.UpdateSet<BusinessEvent, CashReceiptEvent>(
                x => x.RecordID == cashReceiptEvent.RecordID,
                 new ColumnAssignment<CashReceiptEvent, int?>(x => x.DeliveryIntention, (int)newDocumentActions.Item1, uow.Connection),
                 new ColumnAssignment<CashReceiptEvent, int?>(x => x.DeliveryAction, (int)newDocumentActions.Item2, uow.Connection));
            }
        }

        public bool HasAnySubTransactionsForRefund(IUnitOfWork uow, int refundEventId)
        {
            // True as soon as any cash receipt has LinkedRefundId equal to refundEventId. Returns
            // false when there are none.
            return uow
                .GetTable<BusinessEvent>()
                .OfType<CashReceiptEvent>()
                .Any(l => l.LinkedRefundId == refundEventId);
        }

        /// <summary>
        /// Marks the loaded receipt as printed and brings its EventId into line with receiptNumber.
        /// It returns true only when EventId actually changed. If no receipt has that id, nothing
        /// is touched and the result is false.
        /// </summary>
        public bool UpdateReceiptAlreadyPrinted(IUnitOfWork uow, int eventId, string receiptNumber)
        {
            CashReceiptEvent entity = uow.GetTable<BusinessEvent>().OfType<CashReceiptEvent>().FirstOrDefault(e => e.RecordID == eventId);
            if (entity != null)
            {
                entity.ReceiptPrinted = true;
                // String != compares ordinally and is case-sensitive, so "R1" and "r1" count as
                // different and the number is replaced. If the numbers already match,
                // ReceiptPrinted is still set but the result is false.
                if (entity.EventId != receiptNumber)
                {
                    entity.EventId = receiptNumber;
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
