/*
 * Stores and queries receive-payment events, which live in the shared BusinessEvent table and are
 * narrowed with OfType<ReceivePaymentEvent>, along with their lines that link a payment to sales
 * or sale orders. Every method works through the caller's IUnitOfWork. Reads are LINQ queries over
 * its tables. Bulk changes use UpdateSet with ColumnAssignment, which rewrites matching rows
 * without loading entities. Account combining and new-financial-year handling are handed to shared
 * helpers typed for ReceivePaymentEvent, while card combining is a direct set update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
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
    public class ReceivePaymentEventRepository : Repository<ISAPIReceivePaymentEvent>, IReceivePaymentEventRepository, ICombineAccounts, IStartNewFinancialYear, ICombineCards
    {
        internal ReceivePaymentEventRepository(IProductProfile profile)
            : base(profile)
        {
        }

        /// <summary>
        /// Returns a new SaleEventLine with a new and unique Record ID
        /// </summary>
        /// <returns>A new SaleEventLine</returns>
        public ISAPIReceivePaymentToSaleEventLine GetNewSaleEventLine()
        {
            return Factory().GetNewSaleEventLine();
        }

        /// <summary>
        /// Returns a new SaleOrderLine with a new and unique Record ID
        /// </summary>
        /// <returns>New SaleOrderLine</returns>
        public ISAPIReceivePaymentToSaleOrderLine GetNewSaleOrderLine()
        {
            return Factory().GetNewSaleOrderLine();
        }

        /// <summary>
        /// Inserts a SAPIReceivePayment object into the underlying entity set.
        /// </summary>
        /// <param name="uow">The Unit of Work to be used</param>
        /// <param name="aggregate">The aggregate to be inserted</param>
        public override void Insert(IUnitOfWork uow, ISAPIReceivePaymentEvent aggregate)
        {
            // The aggregate is prepared before it is handed to InsertOnSubmit, so it reaches the
            // table already prepared for insert.
            PrepareItemForInsert(uow, aggregate);
            uow.GetTable(aggregate).InsertOnSubmit(aggregate);
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIReceivePaymentEvent> query)
        {
            // Narrowing to ReceivePaymentEvent happens here, before the caller's query applies its
            // own filters and count.
            var iq = uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>();

            return query.DoQueryCount(iq);
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Clears the back-reference on every receive-payment event whose
            // ReversalBusinessEventId equals eventId, in one set update; if none match, nothing
            // changes.
            uow.UpdateSet<BusinessEvent, ReceivePaymentEvent>(
                x => x.ReversalBusinessEventId == eventId,
                new ColumnAssignment<ReceivePaymentEvent, int?>(
                        x => x.ReversalBusinessEventId,
                        null,
                        uow.Connection));
        }

        /// <summary>
        /// Returns the ReceivePaymentEventFactory
        /// </summary>
        /// <returns>The ReceivePaymentEventFactory</returns>
        private IReceivePaymentEventFactory Factory()
        {
            // The cast assumes the base class returns a factory of this type; any other factory
            // throws InvalidCastException.
            return (IReceivePaymentEventFactory)GetFactory();
        }

        public IEnumerable<ISAPIReceivePaymentEvent> GetPaymentsForSale(IUnitOfWork uow, int saleId)
        {
            // Keeps events that have at least one sale-event line for saleId. The query is
            // deferred, so it runs when the caller enumerates it, against the same unit of work.
            return uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>()
                .Where(s => s.BusinessEventLine.OfType<ReceivePaymentToSaleEventLine>().Any(l => l.SaleEventId == saleId));
        }

        public IEnumerable<ISAPIReceivePaymentEvent> GetPaymentsForOrder(IUnitOfWork uow, int orderId)
        {
            return uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>()
                .Where(s => s.BusinessEventLine.OfType<ReceivePaymentToSaleOrderLine>().Any(l => l.SaleOrderId == orderId));
        }

        public bool HasAnyPaymentsForSale(IUnitOfWork uow, int saleId)
        {
            // Queries the line table directly, so no event rows are loaded just to test existence.
            return uow.GetTable<BusinessEventLine>(false).OfType<ReceivePaymentToSaleEventLine>().Any(l => l.SaleEventId == saleId);
        }

        public bool HasAnyPaymentsForOrder(IUnitOfWork uow, int saleId)
        {
            // The parameter named saleId is matched against SaleOrderId on sale-order lines.
            return uow.GetTable<BusinessEventLine>(false).OfType<ReceivePaymentToSaleOrderLine>().Any(l => l.SaleOrderId == saleId);
        }

        /// <summary>
        /// An explicit interface member, so it can only be called through
        /// IReceivePaymentEventRepository.
        /// </summary>
        IEnumerable<ISAPIReceivePaymentEvent> IReceivePaymentEventRepository.GetReceivePaymentEventByCategoryId(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>().Where(s => s.CategoryId == categoryId);
        }

        public int GetReceivePaymentEventByCategoryIdCount(IUnitOfWork uow, int categoryId)
        {
            return uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>().Count(s => s.CategoryId == categoryId);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForEvents<ReceivePaymentEvent, ReceivePaymentEventLineBase>(unitOfWork, accountPair);
        }

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Repoints every receive-payment event on the secondary card to the primary card in a
            // single set update.
            unitOfWork.UpdateSet<BusinessEvent, ReceivePaymentEvent>(
                x => x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<ReceivePaymentEvent, int?>(
                    x => x.CardId,
                    cardPair.PrimaryCardId,
                    unitOfWork.Connection));
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            StartNewFinancialYear.StartNewFinancialYearForEvents<ReceivePaymentEvent>(unitOfWork, startOfNewFinancialYear);
        }

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            // Reads only the four columns needed for each event whose RecordID is in eventIds; an
            // empty eventIds gives no rows and no updates.
            var updatedIds =
                uow.GetTable<BusinessEvent>(false)
                    .OfType<ReceivePaymentEvent>()
                    .Where(e => eventIds.Contains(e.RecordID))
                    .Select(e => new { e.RecordID, e.DeliveryIntention, e.DeliveryAction, e.ReceiptPrinted })
                    .ToList();

            foreach (var updateIntention in updatedIds)
            {
                // Falls back when DeliveryIntention is null: 0 if the receipt was printed,
                // otherwise 1 (a null ReceiptPrinted counts as not printed).
                DocumentAction originalDeliveryAction = (DocumentAction)(updateIntention.DeliveryIntention ?? (updateIntention.ReceiptPrinted.GetValueOrDefault() ? 0 : 1));
                // DeliveryAction wins if set; otherwise 0 when there is no intention, else 1 if
                // printed. For example, intention 2, action null and printed true give delivery 2
                // and print 1, while all three null give delivery 1 and print 0.
                DocumentAction originalPrintAction = (DocumentAction)(updateIntention.DeliveryAction ?? (updateIntention.DeliveryIntention == null ? 0 : (updateIntention.ReceiptPrinted.GetValueOrDefault() ? 1 : 0)));

                // Item1 of the returned pair is written back as DeliveryIntention and Item2 as
                // DeliveryAction.
                var nextIntended = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, originalDeliveryAction, originalPrintAction);

                // Issues one set update per event, keyed by RecordID.
                uow.UpdateSet<BusinessEvent, ReceivePaymentEvent>(x => x.RecordID == updateIntention.RecordID,
                        new ColumnAssignment<ReceivePaymentEvent, int?>(x => x.DeliveryIntention, (int)nextIntended.Item1, uow.Connection),
                        new ColumnAssignment<ReceivePaymentEvent, int?>(x => x.DeliveryAction, (int)nextIntended.Item2, uow.Connection));
            }
        }

        public bool HasSubTransactionLinkedToPaymentEvent(IUnitOfWork ds, int id)
        {
            // Checks every BusinessEvent row, of any event type, for a CustomerPaymentId pointing
            // at this payment.
            return ds.GetTable<BusinessEvent>(false).Any(e => e.CustomerPaymentId == id);
        }

        public bool UpdateReceiptAlreadyPrinted(IUnitOfWork uow, int eventId, string receiptNumber)
        {
            // Loads the event entity and changes it in place, not through UpdateSet like the other
            // updates here.
            var receipt = uow.GetTable<BusinessEvent>(false).OfType<ReceivePaymentEvent>().FirstOrDefault(e => e.RecordID == eventId);
            if (receipt != null)
            {
                // ReceiptPrinted is set whenever the event exists, even if the number is unchanged
                // and the method returns false.
                receipt.ReceiptPrinted = true;
                // Returns true only when the stored EventId differed and was replaced by
                // receiptNumber.
                if (receipt.EventId != receiptNumber)
                {
                    receipt.EventId = receiptNumber;
                    return true;
                }
            }

            // Reached when no event has this RecordID or when the receipt number already matched.
            return false;
        }
    }
}
