/*
 * Reads and writes settle-sale-return events held in the shared BusinessEvent table, selected with
 * OfType. Queries find returns allocated to a sale or sale order through typed event lines, or
 * select by job, category or reversal parent, with existence and count variants that run as single
 * checks. The factory is cast once at construction and reused whenever new lines are created.
 * Explicit interface implementations move this event type's rows when accounts or cards are
 * combined and hand the type to the shared financial-year rollover.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities;
#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class SettleSaleReturnEventRepository
        : Repository<ISAPISettleSaleReturnEvent>, ISettleSaleReturnEventRepository, ICombineAccounts, ICombineCards, 
        IStartNewFinancialYear
    {
        /// <summary>
        /// Resolved once in the constructor, so a factory of the wrong type fails when the
        /// repository is built rather than on first use.
        /// </summary>
        private readonly ISettleSaleReturnEventFactory _factory;
        internal SettleSaleReturnEventRepository(IProductProfile profile) : base(profile)
        {
            _factory = (ISettleSaleReturnEventFactory)GetFactory();
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<SettleSaleReturnEvent, SettleSaleReturnEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Each settle-sale-return event whose CardId equals SecondaryCardId gets
            // PrimaryCardId; with secondary 12 and primary 4, every such CardId of 12 becomes 4.
            unitOfWork.UpdateSet<BusinessEvent, SettleSaleReturnEvent>(_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<SettleSaleReturnEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        public ISAPISettleSaleReturnToSaleEventLine GetNewSaleEventLine()
        {
            return _factory.GetNewSaleEventLine();
        }

        public ISAPISettleSaleReturnToSaleOrderLine GetNewSaleOrderLine()
        {
            return _factory.GetNewSaleOrderLine();
        }

        /// <summary>
        /// Each event appears once however many of its sale-event lines match saleId; evaluation is
        /// deferred until the result is enumerated.
        /// </summary>
        public IEnumerable<ISAPISettleSaleReturnEvent> GetReturnsAllocatedForSale(IUnitOfWork uow, int saleId)
        {
            return
                uow.GetTable<BusinessEvent>().
                    OfType<SettleSaleReturnEvent>().
                    Where(s => s.BusinessEventLine.OfType<SettleSaleReturnToSaleEventLine>().Any(l => l.SaleEventId == saleId));
        }

        public bool HasAnyReturnsAllocatedForSale(IUnitOfWork uow, int saleId)
        {
            return
                uow.GetTable<BusinessEventLine>().
                    OfType<SettleSaleReturnToSaleEventLine>().
                    Any(l => l.SaleEventId == saleId);
        }

        /// <summary>
        /// saleId is matched against SaleOrderId on sale-order lines, not against sale-event lines.
        /// </summary>
        public IEnumerable<ISAPISettleSaleReturnEvent> GetReturnsAllocatedForSaleOrder(IUnitOfWork uow, int saleId)
        {
            return
                uow.GetTable<BusinessEvent>().
                    OfType<SettleSaleReturnEvent>().
                    Where(s => s.BusinessEventLine.OfType<SettleSaleReturnToSaleOrderLine>().Any(l => l.SaleOrderId == saleId));
        }

        /// <summary>
        /// Existence check on the line table that stops at the first match, without building the
        /// events GetReturnsAllocatedForSaleOrder returns.
        /// </summary>
        public bool HasAnyReturnsAllocatedForSaleOrder(IUnitOfWork uow, int saleId)
        {
            return
                uow.GetTable<BusinessEventLine>().
                    OfType<SettleSaleReturnToSaleOrderLine>().
                    Any(l => l.SaleOrderId == saleId);
        }

        public IEnumerable<ISAPISettleSaleReturnEvent> GetSettleSaleReturnByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettleSaleReturnEvent>()
                .Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Counts events, not lines: an event with two lines on the job counts once.
        /// </summary>
        public int GetSettleSaleReturnByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettleSaleReturnEvent>()
                .Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
        }

        /// <summary>
        /// Explicit implementation, so it can be called only through an
        /// ISettleSaleReturnEventRepository reference. It filters on the event header's CategoryId,
        /// not on lines.
        /// </summary>
        IEnumerable<ISAPISettleSaleReturnEvent> ISettleSaleReturnEventRepository.GetSettleSaleReturnByCategoryId(IUnitOfWork uow,
            int categoryId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettleSaleReturnEvent>().Where(s => s.CategoryId == categoryId);
        }

        public int GetSettleSaleReturnByCategoryIdCount(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettleSaleReturnEvent>().Count(s => s.CategoryId == categoryId);
        }

        /// <summary>
        /// Searches all BusinessEvent rows by Description. A null thisRecordId becomes 0, so a new
        /// record collides with any stored event sharing eventId; an existing record passes its own
        /// RecordID so it does not match itself.
        /// </summary>
        public bool IsDuplicateSettleSaleReturnEvent(IUnitOfWork uow, string eventId, int? thisRecordId)
        {
            if (!thisRecordId.HasValue)
            {
                thisRecordId = 0;
            }

            return uow.GetTable<BusinessEvent>(true).Any(e => e.Description == eventId && e.RecordID != thisRecordId);
        }

        public IEnumerable<ISAPISettleSaleReturnEvent> GetSettleSaleReturnByReversalParent(IUnitOfWork uow,
            int parentSaleId)
        {
            return uow.GetTable<BusinessEvent>().OfType<SettleSaleReturnEvent>().Where(x => x.ReversalBusinessEventId == parentSaleId);
        }

        
        /// <summary>
        /// The object returned by PrepareItemForInsert, not the original argument, is the one
        /// queued for insertion.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPISettleSaleReturnEvent aggregate)
        {
            var saleReturn = PrepareItemForInsert(uow, aggregate);
            uow.GetTable(saleReturn).InsertOnSubmit(saleReturn);
        }


        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            // Only the event type is passed to the shared rollover; no line type is given.
            StartNewFinancialYear.StartNewFinancialYearForEvents<SettleSaleReturnEvent>(unitOfWork, startOfNewFinancialYear);
        }
    }
}
