/*
 * Reads and writes settle-purchase-return events, which sit in the shared BusinessEvent table and
 * are picked out with OfType. Lookups go through event lines to find returns allocated to a
 * purchase, a purchase order or a job, or through header fields for category and reversal parent.
 * New line objects come from the entity factory taken from the base repository, and inserts run
 * PrepareItemForInsert before queueing. The explicit ICombineAccounts and ICombineCards
 * implementations move this event type's data from one account or card to another when two are
 * combined.
 */
#region

using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class SettlePurchaseReturnEventRepository : Repository<ISAPISettlePurchaseReturnEvent>,
        ISettlePurchaseReturnEventRepository, ICombineAccounts, ICombineCards
    {
        /// <summary>
        /// Internal, so only code in this assembly can build the repository; the profile goes
        /// straight to the base Repository.
        /// </summary>
        internal SettlePurchaseReturnEventRepository(IProductProfile profile) : base(profile)
        {
        }

        public ISAPISettlePurchaseReturnToPurchaseEventLine GetNewEventLine()
        {
            return Factory().GetNewEventLine();
        }

        public ISAPISettlePurchaseReturnToPurchaseOrderLine GetNewOrderLine()
        {
            return Factory().GetNewOrderLine();
        }

        /// <summary>
        /// Returns each event once even when several of its lines point at the purchase; the Where
        /// is deferred, so the filter runs only when the result is enumerated.
        /// </summary>
        public IEnumerable<ISAPISettlePurchaseReturnEvent> GetReturnsAllocatedForPurchase(IUnitOfWork uow,
            int purchaseId)
        {
            return
                uow.GetTable<BusinessEvent>().
                    OfType<SettlePurchaseReturnEvent>().
                    Where(s => s.BusinessEventLine.OfType<SettlePurchaseReturnToPurchaseEventLine>().Any(l => l.PurchaseEventId == purchaseId));
        }

        /// <summary>
        /// Checks the line table directly and stops at the first match, so no events are built as
        /// GetReturnsAllocatedForPurchase would do.
        /// </summary>
        public bool HasAnyReturnsAllocatedForPurchase(IUnitOfWork uow, int purchaseId)
        {
            return
                uow.GetTable<BusinessEventLine>().
                    OfType<SettlePurchaseReturnToPurchaseEventLine>().
                    Any(l => l.PurchaseEventId == purchaseId);
        }

        /// <summary>
        /// purchaseId is compared with PurchaseOrderId on purchase-order lines, not with
        /// purchase-event lines.
        /// </summary>
        public IEnumerable<ISAPISettlePurchaseReturnEvent> GetReturnsAllocatedForPurchaseOrder(IUnitOfWork uow,
            int purchaseId)
        {
            return
                uow.GetTable<BusinessEvent>().
                    OfType<SettlePurchaseReturnEvent>().
                    Where(s => s.BusinessEventLine.OfType<SettlePurchaseReturnToPurchaseOrderLine>().Any(l => l.PurchaseOrderId == purchaseId));
        }

        /// <summary>
        /// Matches lines of any type by JobId, and returns each matching event once.
        /// </summary>
        public IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettlePurchaseReturnEvent>()
                .Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Counts events, not lines: an event with three lines on job 5 adds 1 to the count for job
        /// 5.
        /// </summary>
        public int GetSettlePurchaseReturnByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettlePurchaseReturnEvent>()
                .Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByCategoryId(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettlePurchaseReturnEvent>().Where(s => s.CategoryId == categoryId);
        }

        public int GetSettlePurchaseReturnByCategoryIdCount(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettlePurchaseReturnEvent>().Count(s => s.CategoryId == categoryId);
        }

        /// <summary>
        /// Checks every BusinessEvent type, not just settle returns. A null thisRecordId becomes 0,
        /// so for a new record any event whose Description equals eventId is a duplicate; when
        /// editing record 15, passing 15 stops that record from matching itself.
        /// </summary>
        public bool IsDuplicateSettlePurchaseReturnEvent(IUnitOfWork uow, string eventId, int? thisRecordId)
        {
            if (!thisRecordId.HasValue)
            {
                thisRecordId = 0;
            }

            return uow.GetTable<BusinessEvent>().Any(e => e.Description == eventId && e.RecordID != thisRecordId);
        }

        public IEnumerable<ISAPISettlePurchaseReturnEvent> GetSettlePurchaseReturnByReversalParent(IUnitOfWork uow, int parentId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettlePurchaseReturnEvent>().Where(x => x.ReversalBusinessEventId == parentId);
        }

        /// <summary>
        /// The aggregate object itself is queued after PrepareItemForInsert; that call's return
        /// value is not used here.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPISettlePurchaseReturnEvent aggregate)
        {
            PrepareItemForInsert(uow, aggregate);
            uow.GetTable(aggregate).InsertOnSubmit(aggregate);
        }

        /// <summary>
        /// The base factory is cast on every call; if it is not an
        /// ISettlePurchaseReturnEventFactory, the cast throws InvalidCastException at the first
        /// line request.
        /// </summary>
        private ISettlePurchaseReturnEventFactory Factory()
        {
            return (ISettlePurchaseReturnEventFactory)GetFactory();
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<SettlePurchaseReturnEvent, SettlePurchaseReturnEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
        // Repoints settle-purchase-return events from the secondary card to the primary one: with
        // secondary 7 and primary 3, each such event whose CardId is 7 gets CardId 3. Only rows of
        // this event type are matched.
        unitOfWork.UpdateSet<BusinessEvent, SettlePurchaseReturnEvent>(_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<SettlePurchaseReturnEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }
    }
}
