/*
 * Reads and updates receive-item events, which share the BusinessEvent table with other event
 * types and are picked out with OfType<ReceiveItemEvent>, along with their lines in the
 * BusinessEventLine table. Most lookups key on one of three links: an event's
 * SourcePurchaseOrderId, a line's JobId or PurchaseOrderItemLineId, or an event's
 * ReversalBusinessEventId, which names another event. Each method that takes an id first checks it
 * with IsNew() and returns an empty result without querying when that check is true. The mutating
 * methods call SubmitChanges on the supplied unit of work themselves. The three interface methods
 * delegate account merging, card merging and financial-year rollover to shared helpers.
 */
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Serves as the repository for receive-item events and also takes part in account combining,
    /// card combining and financial-year rollover through its explicit interface implementations.
    /// </summary>
    public class ReceiveItemEventRepository : Repository<ISAPIReceiveItemEvent>,
        IReceiveItemEventRepository,
        ICombineAccounts,
        ICombineCards,
        IStartNewFinancialYear
    {
        /// <summary>
        /// Factory for new lines, set once in the constructor and used by GetNewLine.
        /// </summary>
        private readonly IReceiveItemEventFactory eventFactory;

        protected ReceiveItemEventRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws InvalidCastException at construction if the base factory is
            // some other non-null type.
            this.eventFactory = (IReceiveItemEventFactory)this.GetFactory();
        }

        public ISAPIReceiveItemEventLine GetNewLine()
        {
            return (ISAPIReceiveItemEventLine)this.eventFactory.GetNewReceiveItemEventLine();
        }

        /// <summary>
        /// Produces a duplicate by building the header with the base copy and then rebuilding every
        /// line from the source.
        /// </summary>
        public override ISAPIReceiveItemEvent GetDuplicateItem(ISAPIReceiveItemEvent other)
        {
            ISAPIReceiveItemEvent duplicateItem = base.GetDuplicateItem(other);
            foreach (IReceiveItemEventLine line1 in ((IReceiveItemEvent)other).Lines)
            {
                IReceiveItemEventLine line2 = this.GetNewLine();
                // Only value-type properties are copied here, so the tax transaction is handled
                // separately below.
                LinqEntityCopier.CopyValueTypes((object)line2, (object)line1, false);
                // The tax transaction is cloned so the duplicate line does not share the source
                // line's TaxTransaction object; the casts expect the concrete ReceiveItemEventLine
                // and TaxTransaction types.
                if (((ReceiveItemEventLine)line1).TaxTransaction != null)
                    line2.TaxTransaction = (ITaxTransaction)((TaxTransaction)line1.TaxTransaction).Clone();
                ((IReceiveItemEvent)duplicateItem).Lines.Add(line2);
            }
            return duplicateItem;
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIReceiveItemEvent> query)
            => query.DoQueryCount(uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>());

        public IEnumerable<ISAPIReceiveItemEvent> GetItems(
          IUnitOfWork uow,
          IExecutableQuery<ISAPIReceiveItemEvent> query)
        {
            return query.DoQuery(uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>());
        }

        public int GetEventByJobIdCount(IUnitOfWork uow, int jobId)
        {
            // Counts events rather than lines, so an event with two lines on the same job still
            // adds one.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Count<ReceiveItemEvent>(s => s.ReceiveItemEventLine.Any<ReceiveItemEventLine>(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPIReceiveItemEvent> GetEventByJobId(IUnitOfWork uow, int jobId) => uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Where<ReceiveItemEvent>(s => s.ReceiveItemEventLine.Any<ReceiveItemEventLine>(l => l.JobId == jobId));

        public Decimal? GetReceiveItemEventLineUnitCount(
          IUnitOfWork uow,
          int purchaseOrderItemLineId)
        {
            // A new purchase order item line cannot have receipts yet, so the result is null.
            if (purchaseOrderItemLineId.IsNew())
                return new Decimal?();
            // When the unit of work supports dynamic queries, a predefined SQL scalar query gives
            // the total; otherwise the LINQ path below sums it.
            if ((object)uow is IDynamicQueryContext dynamicQueryContext)
                return dynamicQueryContext.ExecuteScalar<Decimal?>(SqlQueries.Init(uow.Connection).ReceiveItemEventLine_UnitCount, (object)new { purchaseOrderItemLineId });
            Decimal? nullable = new Decimal?();
            IQueryable<ReceiveItemEventLine> source = uow.GetTable<BusinessEventLine>(false).OfType<ReceiveItemEventLine>().Where<ReceiveItemEventLine>(r => r.PurchaseOrderItemLineId == purchaseOrderItemLineId);
            // With no matching lines the result stays null instead of becoming a sum, so "never
            // received" differs from a total; lines of 3 and 2 units give 5.
            if (source.Any<ReceiveItemEventLine>())
                nullable = source.Sum<ReceiveItemEventLine>(l => l.UnitCount);
            return nullable;
        }

        public void SetReceiveItemEventToNonEditable(IUnitOfWork uow, int receiveEventId)
        {
            if (receiveEventId.IsNew())
                return;
            // A missing event is ignored silently rather than raising an error.
            ReceiveItemEvent receiveItemEvent = uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().FirstOrDefault<ReceiveItemEvent>(r => r.RecordID == receiveEventId);
            if (receiveItemEvent == null)
                return;
            receiveItemEvent.IsFinanciallyEditable = false;
            uow.SubmitChanges();
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int receiveEventId)
        {
            if (receiveEventId.IsNew())
                return;
            // Finds the event whose ReversalBusinessEventId points at this id and clears that
            // link; only the first match is changed.
            ReceiveItemEvent receiveItemEvent = uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().FirstOrDefault<ReceiveItemEvent>(r => r.ReversalBusinessEventId == receiveEventId);
            if (receiveItemEvent == null)
                return;
            receiveItemEvent.ReversalBusinessEventId = new int?();
            uow.SubmitChanges();
        }

        public void UnlinkReceiveItemEventLineToPurchaseOrderItemLine(
          IUnitOfWork uow,
          int receiveEventId)
        {
            if (receiveEventId.IsNew())
                return;
            // ToList materialises the lines so they can be changed in memory before a single
            // submit.
            List<ReceiveItemEventLine> list = uow.GetTable<BusinessEventLine>(false).OfType<ReceiveItemEventLine>().Where<ReceiveItemEventLine>(r => r.ParentBusinessEventId == receiveEventId).ToList<ReceiveItemEventLine>();
            // Returns early when there are no lines, so no empty submit is made.
            if (!((IEnumerable<ReceiveItemEventLine>)list).Any<ReceiveItemEventLine>())
                return;
            list.ForEach(l => l.PurchaseOrderItemLineId = new int?());
            uow.SubmitChanges();
        }

        void ICombineAccounts.CombineAccounts(
          IUnitOfWork unitOfWork,
          IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<ReceiveItemEvent, ReceiveItemEventLine>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Performs a bulk set-based update that moves every receive-item event from the
            // secondary card to the primary card without loading the rows.
            unitOfWork.UpdateSet<BusinessEvent, ReceiveItemEvent>(_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<ReceiveItemEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        void IStartNewFinancialYear.StartNewFinancialYear(
          IUnitOfWork unitOfWork,
          DateTime startOfNewFinancialYear)
        {
            StartNewFinancialYear.StartNewFinancialYearForEvents<ReceiveItemEvent>(unitOfWork, startOfNewFinancialYear);
        }

        public int GetReceiveItemIdByOrderId(IUnitOfWork uow, int orderId)
        {
            if (orderId.IsNew())
                return 0;
            // Returns 0 both for a new order id and when no event has this order as its source,
            // because FirstOrDefault on int yields 0.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Where<ReceiveItemEvent>(r => r.SourcePurchaseOrderId == orderId).Select<ReceiveItemEvent, int>(l => l.RecordID).FirstOrDefault<int>();
        }

        public IReceiveItemEvent GetItemByOrderId(IUnitOfWork uow, int orderId)
        {
            if (orderId.IsNew())
                return (IReceiveItemEvent)null;
            // Returns null for a new id or when no event matches; if several events share the
            // order, the first is returned.
            return (IReceiveItemEvent)uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().FirstOrDefault<ReceiveItemEvent>(r => r.SourcePurchaseOrderId == (int?)orderId);
        }

        public int? GetReversalReceiveItemIdByReceiveItemId(IUnitOfWork uow, int receiveItemId)
        {
            if (receiveItemId.IsNew())
                return new int?();
            // Null is returned only for a new id; when no event matches, FirstOrDefault gives 0
            // and that 0 is wrapped as a value.
            return new int?(uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Where<ReceiveItemEvent>(r => r.ReversalBusinessEventId == receiveItemId).Select<ReceiveItemEvent, int>(l => l.RecordID).FirstOrDefault<int>());
        }

        public bool IsReceiveItemHasReversalByReceiveItemId(IUnitOfWork uow, int receiveItemId)
        {
            if (receiveItemId.IsNew())
                return false;
            // True when another event names this id in its ReversalBusinessEventId.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Any<ReceiveItemEvent>(r => r.ReversalBusinessEventId == receiveItemId);
        }

        public bool IsReceiveItemHasReversalByOrderId(IUnitOfWork uow, int orderId)
        {
            if (orderId.IsNew())
                return false;
            ReceiveItemEvent receiveItemEvent = uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().FirstOrDefault<ReceiveItemEvent>(r => r.SourcePurchaseOrderId == orderId);
            // Runs two queries: the first event found for the order, then whether any event names
            // that event's RecordID as its reversal; other events for the same order are not
            // checked.
            return receiveItemEvent != null && uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Any<ReceiveItemEvent>(r2 => r2.ReversalBusinessEventId == receiveItemEvent.RecordID);
        }

        public bool IsReceiveItemReversalByReceiveItemId(IUnitOfWork uow, int receiveItemId)
        {
            if (receiveItemId.IsNew())
                return false;
            // Unlike IsReceiveItemHasReversalByReceiveItemId, this tests the event's own
            // ReversalBusinessEventId rather than looking for another event that points back at
            // it.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Any<ReceiveItemEvent>(r => r.RecordID == receiveItemId && r.ReversalBusinessEventId.HasValue);
        }

        public bool IsReceiveItemReversalByOrderId(IUnitOfWork uow, int orderId)
        {
            if (orderId.IsNew())
                return false;
            // True when any event sourced from this order has its own ReversalBusinessEventId set.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceiveItemEvent>().Any<ReceiveItemEvent>(r => r.SourcePurchaseOrderId == orderId && r.ReversalBusinessEventId.HasValue);
        }
    }
}
