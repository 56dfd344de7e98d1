/*
 * Creates sale orders and their lines through a sale-order factory and copies an existing order
 * line by line. It also reads and updates the SaleOrder table through units of work. Most query
 * methods use a unit of work supplied by the caller and hand back unmaterialised queries, so the
 * caller must enumerate the result before that unit of work is disposed. The two open-order counts
 * open and dispose their own unit of work instead. The explicit ICombineAccounts and ICombineCards
 * members repoint stored account and card ids in bulk.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class SaleOrderRepository : OrderQuoteRepository<ISAPISaleOrder, ISAPISaleOrderLineBase>, ISaleOrderRepository, ICombineAccounts, ICombineCards
	{
		/// <summary>
		/// Set once in the constructor and used by every GetNew* method and by GetLineType for
		/// financial lines.
		/// </summary>
		private readonly ISaleOrderFactory _factory;
		internal SaleOrderRepository(IProductProfile profile)
            : base(profile)
        {
			// The cast throws InvalidCastException at construction if the base class hands back a
			// factory that is not an ISaleOrderFactory.
			_factory = (ISaleOrderFactory)GetFactory();
        }

        /// <summary>
        /// The base class builds the header copy. Credit terms and lines are then copied here, and
        /// each line is rebuilt as a fresh object of the matching kind, so the duplicate shares no
        /// line instances with the source order.
        /// </summary>
        public override ISAPISaleOrder GetDuplicateItem(ISAPISaleOrder other)
        {
            var item = base.GetDuplicateItem(other);
            InterfaceCopier.CopyReferenceAndValueType(item.CreditTerms, other.CreditTerms);

            foreach (var line in other.Lines)
            {
                // The blank line comes from the factory before any values are copied, so its type
                // matches the source line's kind.
                var newLine = GetLineType(line);
                newLine.CopyValueTypes(line);

                // A tax transaction is a reference, and copying value types does not carry it
                // over. It is cloned so that editing the duplicate's tax leaves the source order's
                // tax untouched.
                if (line is ISaleOrderFinancialLine && ((ISaleOrderFinancialLine)line).TaxTransaction != null)
                {
                    var item1 = (ISaleOrderFinancialLine)line;
                    ((ISaleOrderFinancialLine)newLine).TaxTransaction = (ITaxTransaction)((TaxTransaction)item1.TaxTransaction).Clone();
                }

                item.Lines.Add(newLine);
            }

            return item;
        }

        /// <summary>
        /// Checks run in the order shown, so a line that implements more than one of these
        /// interfaces gets the first match. Any other kind throws NotImplementedException,
        /// which makes GetDuplicateItem fail for orders holding such lines.
        /// </summary>
        private ISaleOrderLineBase GetLineType(ISaleOrderLineBase line)
        {
            ISaleOrderLineBase newLine;

            if (line is ISaleOrderLine)
            {
                // Each branch below delegates to the factory method of the same name, so new lines
                // and duplicated lines are built the same way.
                newLine = GetNewLine();
            }
            else if (line is ISaleOrderItemLine)
            {
                newLine = GetNewItemLine();
            }
            else if (line is ISaleOrderFreightLine)
            {
                newLine = GetNewFreightLine();
            }
            else if (line is ISaleOrderSubTotalLine)
            {
                newLine = GetNewSubTotalLine();
            }
            else if (line is ISaleOrderHeaderLine)
            {
                newLine = GetNewHeaderLine();
            }
            else if (line is ISaleOrderTimeBillingLine)
            {
                newLine = GetNewTimeBillingLine();
            }
            else if (line is ISaleOrderMiscellaneousLine)
            {
                newLine = GetNewMiscellaneousLine();
            }
            else if (line is ISaleOrderProfessionalLine)
            {
                newLine = GetNewProfessionalLine();
            }
            else if (line is ISAPISaleOrderAdjustmentLine)
            {
                newLine = GetNewAdjustmentLine();
            }
            else if (line is ISaleOrderFinancialLine)
            {
                newLine = _factory.GetNewFinancialLine();
            }
            else
            {
                throw new NotImplementedException();
            }

            return newLine;
        }
        
        public ISAPISaleOrder GetNewItem(ISAPISaleOrderTemplate saleOrder)
        {
            return _factory.GetNewItem(saleOrder);
        }
        
		public ISAPISaleOrder GetSaleOrder(ISAPISaleQuote saleQuote)
		{
			return _factory.GetSaleOrder(saleQuote);
		}

        public ISAPISaleOrderLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public ISAPISaleOrderItemLine GetNewItemLine()
        {
            return _factory.GetNewItemLine();
        }

        public ISAPISaleOrderFreightLine GetNewFreightLine()
        {
            return _factory.GetNewFreightLine();
        }

        public ISAPISaleOrderHeaderLine GetNewHeaderLine()
        {
            return _factory.GetNewHeaderLine();
        }

        public ISAPISaleOrderSubTotalLine GetNewSubTotalLine()
        {
            return _factory.GetNewSubTotalLine();
        }

        public ISAPISaleOrderTimeBillingLine GetNewTimeBillingLine()
        {
            return _factory.GetNewTimeBillingLine();
        }

        public ISAPISaleOrderAdjustmentLine GetNewAdjustmentLine()
        {
            return _factory.GetNewAdjustmentLine();
        }

        public ISAPISaleOrderMiscellaneousLine GetNewMiscellaneousLine()
        {
            return _factory.GetNewMiscellaneousLine();
        }

        public ISAPISaleOrderProfessionalLine GetNewProfessionalLine()
        {
            return _factory.GetNewProfessionalLine();
        }

		public int GetNumberOfOpenSaleOrders(ISAPICompanyFile companyFile, int customerId)
		{
		    // An id that IsNew reports as unsaved returns 0 without opening a unit of work.
		    if (customerId.IsNew())
		    {
		        return 0;
		    }

		    // The count runs inside the using block, before the unit of work is disposed.
		    using (var uow = companyFile.GetNewUnitOfWork(true))
		    {
		        // Counts only orders for this card whose Status is 0.
		        return uow.GetTable<SaleOrder>().Count(s => s.CardId == customerId && s.Status == 0);
		    }
		}

        public int GetNumberOfOpenSaleOrders(ISAPICompanyFile companyFile, int customerId, int[] orderIds)
        {
            // An empty id list returns 0 without querying. A null orderIds throws from Count()
            // before the IsNew check runs.
            if (orderIds.Count() == 0 || customerId.IsNew())
            {
                return 0;
            }

            using (var uow = companyFile.GetNewUnitOfWork(true))
            {
                return uow.GetTable<SaleOrder>().Count(s => s.CardId == customerId && s.Status == 0 && orderIds.Contains(s.RecordID));
            }
        }

        public int GetSaleOrdersByJobIdCount(IUnitOfWork uow, int jobId)
        {
            var saleOrders = uow.GetTable<SaleOrder>();

            // Counts an order once if any of its financial lines carries the job id, however many
            // lines match.
            return saleOrders.Count(s => s.SaleOrderLine.OfType<SaleOrderFinancialLine>().Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPISaleOrder> GetSaleOrdersByJobId(IUnitOfWork uow, int jobId)
        {
            var saleOrders = uow.GetTable<SaleOrder>();
            // Not materialised: enumerating after uow is disposed fails, unlike GetSaleOrderLines,
            // which calls ToList.
            return saleOrders.Where(s => s.SaleOrderLine.OfType<SaleOrderFinancialLine>().Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPISaleOrder> GetOrdersByOriginatingQuoteId(IUnitOfWork uow, int quoteId)
        {
            var items = uow.GetTable<SaleOrder>();
            var item = items.Where(o => o.OriginatingQuoteId == quoteId);

            return item;
        }

		public IEnumerable<ISAPISaleOrder> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrder> query)
		{
            // The caller's query object applies its own filters, paging or ordering to this base
            // set.
            var items = uow.GetTable<SaleOrder>().OfType<SaleOrder>();

            return query.DoQuery(items);
		}

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrder> query)
        {
            var items = uow.GetTable<SaleOrder>().OfType<SaleOrder>();

            return query.DoQueryCount(items);
        }

        public IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow)
        {
            // Ordered newest record id first, so the first order with a usable sequence wins.
            var items = uow.GetTable<SaleOrder>().OfType<SaleOrder>().OrderByDescending(i => i.RecordID);
            var count = items.Count();

            for (var i = 0; i < count; ++i)
            {
                // Each pass re-runs the ordered query and skips i rows. For example, with record
                // ids 9, 8 and 7, where 9's Description yields sequence 0 and 8's yields 12, the
                // second pass returns 8's identifier.
                var currentItem = items.Skip(i).FirstOrDefault();
                if (currentItem == null)
                {
                    // The row count was taken before the loop, so a fetch can come back empty.
                    // That case ends the search with null.
                    return null;
                }

                var eventId = EventIdentifier.From(currentItem.Description);
                // A Description that gives sequence number 0 is skipped, and the search moves to
                // the next older order.
                if (eventId.SequenceNumber != 0)
                {
                    return eventId;
                }
            }

            return null;
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleOrder> query)
        {
            var items = uow.GetTable<SaleOrder>().OfType<SaleOrder>();

            return query.DoQueryAny(items);
        }

        public bool HasOrdersWithPayments(IUnitOfWork uow, SaleOrderStatus status)
        {
            // The enum is compared by its integer value. The order must also have at least one
            // linked receive-payment row.
            return uow.GetTable<SaleOrder>().Any(so => (so.Status == (int)status) && so.ReceivePaymentToSaleOrderLine.Any());
        }
        
		public IEnumerable<ISAPISaleOrder> GetSaleOrdersByBackOrderSaleEventId(IUnitOfWork uow, int saleEventId)
		{
            var items = uow.GetTable<SaleOrder>();
            var item = items.Where(o => o.BackOrderedSaleEventId == saleEventId);
            return item;
		}

		public bool IsConvertedToInvoice(IUnitOfWork uow, IEnumerable<int> ids)
		{
		    // True as soon as any listed record has Status 1. An empty id list gives false.
		    return uow.GetTable<SaleOrder>().Any(x => ids.Contains(x.RecordID) && x.Status == 1);
		}

		public bool EventIdExists(IUnitOfWork uow, string eventId)
		{
		    // The event id is stored in the Description column and is matched exactly.
		    return uow.GetTable<SaleOrder>().Any(s => s.Description == eventId);
		}

        public bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId)
        {
            // The record being edited is excluded, so an order being saved does not clash with its
            // own event id.
            return uow.GetTable<SaleOrder>().Any(s => s.Description == eventId && s.RecordID != excludeThisRecordId);
        }

        #region ICombineAccounts

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Only financial lines are rewritten. Any line whose AccountId equals the secondary
            // account is moved to the primary account in one bulk update.
            unitOfWork.UpdateSet<SaleOrderLineBase, SaleOrderFinancialLine>(_x => _x.AccountId == accountPair.SecondaryAccountId,
                new ColumnAssignment<SaleOrderFinancialLine, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection));
        }
        
        #endregion

        #region ICombineCards

        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            // Two separate updates run, one for the customer card and one for the salesperson. An
            // order where both columns hold the secondary card has both rewritten.
            unitOfWork.UpdateSet<SaleOrder, SaleOrder>(_x => _x.CardId == cardPair.SecondaryCardId,
                new ColumnAssignment<SaleOrder, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));

            unitOfWork.UpdateSet<SaleOrder, SaleOrder>(_x => _x.SalesPersonId == cardPair.SecondaryCardId,
                new ColumnAssignment<SaleOrder, int?>(_x => _x.SalesPersonId, cardPair.PrimaryCardId, unitOfWork.Connection));
        }

        #endregion

        public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
        {
            // Only the three columns needed are read, and ToList ends the read before the
            // per-order updates begin. An empty id list makes no updates.
            var saleOrders = uow.GetTable<SaleOrder>().Where(e => eventIds.Contains(e.RecordID)).Select(e => new { e.RecordID, e.DeliveryIntention, e.DeliveryAction }).ToList();

            foreach (var so in saleOrders)
            {
                // A null DeliveryIntention is treated as the enum's default value. The helper
                // returns the new intention in Item1 and the new action in Item2.
                var nextAction = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)so.DeliveryIntention.GetValueOrDefault(), (DocumentAction)so.DeliveryAction);
                
                // One update per order, keyed on its record id, so each order gets its own
                // computed pair.
                uow.UpdateSet<SaleOrder, SaleOrder>(_x => _x.RecordID == so.RecordID,
                    new ColumnAssignment<SaleOrder, int?>(_x => _x.DeliveryIntention, (int)nextAction.Item1, uow.Connection),
                    new ColumnAssignment<SaleOrder, int>(_x => _x.DeliveryAction, (int)nextAction.Item2, uow.Connection));
            }
        }

        public string GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = null)
        {
            // The cast throws if the manager for this unit of work is not a SaleOrderManager.
            var manager = (SaleOrderManager)GetManager(uow);
            // A null excludeThisRecordID is passed on as 0.
            string newID = manager.GetDuplicateEventIdByCustomerPO(referenceForCard, cardId, excludeThisRecordID.GetValueOrDefault());
            return newID;
        }

        public IEnumerable<VALNEVIK.Huxley.Services.API.Entities.ISAPISaleLineProjection> GetSaleOrderLines(IUnitOfWork uow, int templateId)
        {
            // As the quote's lines: only time billing lines, and the inner join drops a line whose
            // ActivityId matches no activity.
            var lines =
                from line in uow.GetTable<SaleOrderLineBase>().OfType<SaleOrderTimeBillingLine>()
                join act in uow.GetTable<Activity>() on line.ActivityId equals (int?)act.RecordID
                where line.ParentSaleOrderId == templateId
                select new SaleLineProjection { Activity = act };

            // ToList runs the query while uow is open, so the returned list stays usable after it
            // is closed.
            return lines.ToList();
        }

        public void RemoveSaleOrderTemplateReferenceBySourceTemplateId(IUnitOfWork uow, int sourceTemplateId)
        {
            // The filter and update SQL are taken from the embedded query set for this connection.
            // The only parameter bound is sourceTemplateId.
            string sqlWhereClause = SqlEmbeddedQueries.Init(uow.Connection).SaleOrder_Update_Filter;
            string[] sqlUpdateClauses = { SqlEmbeddedQueries.Init(uow.Connection).SaleOrder_Update_Operation};
            DbParameter[] queryParams = { new QueryParameter<int>(sourceTemplateId) };

            uow.ExecuteUpdate<SaleOrder>(sqlUpdateClauses, sqlWhereClause, queryParams);
        }
        
    }
}
