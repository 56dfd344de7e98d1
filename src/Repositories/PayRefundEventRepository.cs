/*
 * Reads and updates pay-refund events, which live in the shared BusinessEvent table and are picked
 * out with OfType<PayRefundEvent>, and also takes part in combining accounts, combining cards and
 * starting a new financial year. Read methods build queries on the caller's unit of work. Bulk
 * changes go through uow.UpdateSet with ColumnAssignment, while UpdateChequeAlreadyPrinted changes
 * a loaded entity in place. The factory taken in the constructor supplies new refund lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PayRefundEventRepository : Repository<ISAPIPayRefundEvent>, IPayRefundEventRepository, ICombineAccounts,
        ICombineCards, IStartNewFinancialYear
    {
        private readonly IPayRefundEventFactory _factory;

        internal PayRefundEventRepository(IProductProfile profile) : base(profile)
        {
            // The factory is fetched and cast once here; the cast throws if GetFactory returns
            // some other factory type.
            _factory = (IPayRefundEventFactory) GetFactory();
        }

        public ISAPIPayRefundForSaleEventLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public IEnumerable<ISAPIPayRefundEvent> GetPayRefundByJobId(IUnitOfWork uow, int jobId)
        {
            // Nothing runs until the caller enumerates the result; an event matches when any one
            // of its lines carries the job id.
            return from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.BusinessEventLine.Any(l => l.JobId == jobId)
                select s;
        }

        public int GetPayRefundByJobIdCount(IUnitOfWork uow, int jobId)
        {
            // Same filter as GetPayRefundByJobId, but Count runs the query at once and returns
            // only the number.
            return (from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.BusinessEventLine.Any(l => l.JobId == jobId)
                select s).Count();
        }

        IEnumerable<ISAPIPayRefundEvent> IPayRefundEventRepository.GetPayRefundByCategoryId(IUnitOfWork uow,
            int categoryId)
        {
            return from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.CategoryId == categoryId
                select s;
        }

        public int GetPayRefundByCategoryIdCount(IUnitOfWork uow, int categoryId)
        {
            return (from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.CategoryId == categoryId
                select s).Count();
        }

        public IEnumerable<ISAPIPayRefundEvent> GetRefundAllocatedForSale(IUnitOfWork uow, int saleId)
        {
            return from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.BusinessEventLine.Any(l => l.SaleEventId == saleId)
                select s;
        }

        public bool HasAnyRefundAllocatedForSale(IUnitOfWork uow, int saleId)
        {
            // Reads the lines table directly and looks only at PayRefundForSaleEventLine lines, so
            // events are never loaded.
            return uow.GetTable<BusinessEventLine>().OfType<PayRefundForSaleEventLine>().Any(l => l.SaleEventId == saleId);
        }

        public bool IsDuplicatePayRefundEvent(IUnitOfWork uow, string eventId, int? thisRecordId)
        {
            // A null id becomes 0 so an unsaved record is compared against every row; with
            // thisRecordId 5, row 5 is skipped and only other rows with the same Description count
            // as duplicates.
            thisRecordId = thisRecordId ?? 0;
            // The search covers every BusinessEvent type, not only pay refunds.
            return uow.GetTable<BusinessEvent>().Any(e => e.Description == eventId && e.RecordID != thisRecordId);
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Every pay refund whose ReversalBusinessEventId equals eventId has that column set to
            // null in one set update.
            uow.UpdateSet<BusinessEvent, PayRefundEvent>(x => x.ReversalBusinessEventId == eventId,
                new ColumnAssignment<PayRefundEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection));
        }

        public bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate)
        {
            // The check is passed to the manager for this unit of work.
            var mgr = (IPayRefundEventManager) GetManager(uow);
            return mgr.IsDuplicateChequeExists(eventToValidate);
        }

        public override void Insert(IUnitOfWork uow, ISAPIPayRefundEvent aggregate)
        {
            // The base class builds the entity, and InsertOnSubmit only queues it on the table for
            // the entity's type.
            var entity = PrepareItemForInsert(uow, aggregate);
            uow.GetTable(entity).InsertOnSubmit(entity);
        }

        public override ISAPIPayRefundEvent GetItemById(IUnitOfWork uow, int id)
        {
            // Returns null when no pay refund has this id.
            return uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>().FirstOrDefault(_ => _.RecordID == id);
        }

        public override IEnumerable<ISAPIPayRefundEvent> GetAllItemsE(IUnitOfWork uow)
        {
            return uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>();
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Both the event type and its line type are given so the combiner can move accounts on
            // events and on lines.
            AccountCombiner.CombineAccountsForEvents<PayRefundEvent, PayRefundForSaleEventLine>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Every pay refund on the secondary card is moved to the primary card in one set
            // update.
            unitOfWork.UpdateSet<BusinessEvent, PayRefundEvent>(_x => _x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<PayRefundEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId,
                    unitOfWork.Connection));
        }

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds,
            DocumentAction documentActionPerformed)
        {
            // Only the id and the two delivery columns are read, and ToList below loads them all
            // before any update is sent.
            var events = from e in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where eventIds.Contains(e.RecordID)
                select new
                {
                    e.RecordID,
                    e.DeliveryIntention,
                    e.DeliveryAction,
                };

            foreach (var evnt in events.ToList())
            {
                // Item1 is the next delivery intention and Item2 the next delivery action; both
                // are stored as ints and cast to and from DocumentAction.
                var deliveryActions = DocumentActionHelper.GetNextActionIntended(documentActionPerformed,
                    (DocumentAction) evnt.DeliveryIntention, (DocumentAction) evnt.DeliveryAction);
                // One UpdateSet is sent per event.
                uow.UpdateSet<BusinessEvent, PayRefundEvent>(_x => _x.RecordID == evnt.RecordID,
                    new ColumnAssignment<PayRefundEvent, int>(_x => _x.DeliveryIntention, (int) deliveryActions.Item1,
                        uow.Connection),
                    new ColumnAssignment<PayRefundEvent, int>(_x => _x.DeliveryAction, (int) deliveryActions.Item2,
                        uow.Connection));
            }
        }

        public int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber)
        {
            // Single throws when no event, or more than one, has this id.
            var refundEvent = uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>().Single(e => e.RecordID == eventId);
            refundEvent.ChequeAlreadyPrinted = true;
            // ChequeAlreadyPrinted is set in both branches. If EventId is "100" and chequeNumber
            // is "101", EventId becomes "101" and the account id is returned. If the numbers
            // already match, the result is null.
            if (refundEvent.EventId != chequeNumber)
            {
                refundEvent.EventId = chequeNumber;
                return refundEvent.AccountId;
            }

            return null;
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            StartNewFinancialYear.StartNewFinancialYearForEvents<PayRefundEvent>(unitOfWork,
                startOfNewFinancialYear);
        }
        
        public IEnumerable<ISAPIPayRefundEvent> GetRefundsBySaleEventId(IUnitOfWork uow, int saleEventId)
        {
            // Unlike GetRefundAllocatedForSale, only PayRefundForSaleEventLine lines are checked
            // here.
            return from s in uow.GetTable<BusinessEvent>().OfType<PayRefundEvent>()
                where s.BusinessEventLine.OfType<PayRefundForSaleEventLine>().Any(l => l.SaleEventId != null &&
                                                                                  l.SaleEventId == saleEventId)
                select s;
        }
    }
}
