/*
 * Reads and updates pay-bill events, which live in the shared BusinessEvent table and are picked
 * out with OfType<PayBillEvent>, by job, category, purchase, order, card or reversal link. Query
 * methods return LINQ queries on the unit of work, so filtering runs when the caller enumerates
 * them. Changes go one of two ways: UpdateSet with ColumnAssignment against the unit of work's
 * connection, or edits to a fetched entity (UpdateChequeAlreadyPrinted). Insert prepares the
 * aggregate before queueing it, and the ICombineAccounts and ICombineCards members move events
 * onto the surviving account or card.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PayBillEventRepository : Repository<ISAPIPayBillEvent>, IPayBillEventRepository, ICombineAccounts, ICombineCards
    {
        internal PayBillEventRepository(IProductProfile profile) : base(profile)
        {
        }

        public ISAPIPayBillToPurchaseEventLine GetNewPurchaseEventLine()
        {
            return Factory().GetNewEventLine();
        }

        public ISAPIPayBillToPurchaseOrderLine GetNewPurchaseOrderLine()
        {
            return Factory().GetNewOrderLine();
        }

        public IEnumerable<ISAPIPayBillEvent> GetPayBillByJobId(IUnitOfWork uow, int jobId)
        {
            // An event matches if at least one of its lines carries the job id; events with no
            // lines never match.
            return uow.GetTable<BusinessEvent>().OfType<PayBillEvent>().Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public int GetPayBillByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<PayBillEvent>().Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPIPayBillEvent> GetPayBillByCategoryId(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>().OfType<PayBillEvent>().Where(s => s.CategoryId == categoryId);
        }

        public int GetPayBillByCategoryIdCount(IUnitOfWork uow, int categoryId)
        {
            // Passes true to GetTable, as IsDuplicatePayBillEvent does, whereas
            // GetPayBillByCategoryId calls it without an argument.
            return uow.GetTable<BusinessEvent>(true).OfType<PayBillEvent>().Count(s => s.CategoryId == categoryId);
        }

        public bool IsDuplicatePayBillEvent(IUnitOfWork uow, string eventId, int? thisRecordId = null)
        {
            // A null id becomes 0, so with no id every row whose Description equals eventId counts
            // as a duplicate. When editing record 12, record 12 itself is skipped.
            thisRecordId = thisRecordId ?? 0;
            // Searches all BusinessEvent rows, not only pay-bill events, comparing eventId with
            // Description.
            return uow.GetTable<BusinessEvent>(true).Any(e => e.Description == eventId && e.RecordID != thisRecordId);
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Sets ReversalBusinessEventId to null on every pay-bill event that points at eventId.
            uow.UpdateSet<BusinessEvent, PayBillEvent>(
                        x => x.ReversalBusinessEventId == eventId,
                        new ColumnAssignment<PayBillEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection));

        }

        public bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate)
        {
            // Casting through object lets the compiler accept the conversion whatever GetManager's
            // static type is; a manager that is not an IPayBillEventManager throws
            // InvalidCastException at run time.
            return ((IPayBillEventManager)(object)this.GetManager(uow)).IsDuplicateChequeExists(eventToValidate);
        }

        public override void Insert(IUnitOfWork uow, ISAPIPayBillEvent aggregate)
        {
            // Preparation runs before the aggregate is queued, so it is queued in its prepared
            // state.
            PrepareItemForInsert(uow, aggregate);
            uow.GetTable(aggregate).InsertOnSubmit(aggregate);
        }

        private IPayBillEventFactory Factory()
        {
            return (IPayBillEventFactory)GetFactory();
        }

        public IEnumerable<ISAPIPayBillEvent> GetPaymentsForPurchase(IUnitOfWork uow, int purchaseId)
        {
            return uow.GetTable<BusinessEvent>().OfType<PayBillEvent>().Where(s => s.BusinessEventLine.OfType<PayBillToPurchaseEventLine>().Any(l => l.PurchaseEventId == purchaseId));
        }

        public bool HasAnyPaymentsForPurchase(IUnitOfWork uow, int purchaseId)
        {
            // Reads the line table directly and only tests existence, so no events are loaded.
            return uow.GetTable<BusinessEventLine>().OfType<PayBillToPurchaseEventLine>().Any(l => l.PurchaseEventId == purchaseId);
        }

        public IEnumerable<ISAPIPayBillEvent> GetPaymentsForOrder(IUnitOfWork uow, int purchaseId)
        {
            // The purchaseId argument is matched against PurchaseOrderId on order lines.
            return uow.GetTable<BusinessEvent>().OfType<PayBillEvent>().Where(s => s.BusinessEventLine.OfType<PayBillToPurchaseOrderLine>().Any(l => l.PurchaseOrderId == purchaseId));
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<PayBillEvent, PayBillEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Every pay-bill event on the secondary card is moved to the primary card.
            unitOfWork.UpdateSet<BusinessEvent, PayBillEvent>(
                        _x => _x.CardId == cardPair.SecondaryCardId,
                        new ColumnAssignment<PayBillEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            // Only the id and the two delivery fields are read, and ToList runs that query once,
            // before any update is issued.
            var recordsToUpdate =
                uow.GetTable<BusinessEvent>()
                   .OfType<PayBillEvent>()
                   .Where(e => eventIds.Contains(e.RecordID))
                   .Select(e => new { RecordId = e.RecordID, e.DeliveryIntention, e.DeliveryAction })
                   .ToList();
            // One UpdateSet per matching event, because the next state depends on each row's own
            // current values; ids with no pay-bill event are skipped.
            foreach (var item in recordsToUpdate)
            {
                // Item1 of the result is written to DeliveryIntention and Item2 to DeliveryAction.
                var actionIntended = DocumentActionHelper.GetNextActionIntended(
                    documentActionPerformed,
                    (DocumentAction)item.DeliveryIntention,
                    (DocumentAction)item.DeliveryAction);
                uow.UpdateSet<BusinessEvent, PayBillEvent>(
                        _x => _x.RecordID == item.RecordId,
                        new ColumnAssignment<PayBillEvent, int>(x => x.DeliveryIntention, (int)actionIntended.Item1, uow.Connection),
                        new ColumnAssignment<PayBillEvent, int>(x => x.DeliveryAction, (int)actionIntended.Item2, uow.Connection));
            }
        }

        public int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber)
        {
            // Single throws if no pay-bill event, or more than one, has this RecordID.
            var payBillEvent =
                uow.GetTable<BusinessEvent>()
                   .OfType<PayBillEvent>()
                   .Single(e => e.RecordID == eventId);
            // Set whether or not the number changes.
            payBillEvent.ChequeAlreadyPrinted = true;
            // If the stored number is "100" and "101" was printed, EventId becomes "101" and the
            // account id is returned; if they match, null is returned.
            if (payBillEvent.EventId != chequeNumber)
            {
                payBillEvent.EventId = chequeNumber;
                return payBillEvent.AccountId;
            }

            return null;
        }
    }
}
