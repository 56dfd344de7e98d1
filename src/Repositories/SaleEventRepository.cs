/*
 * Reads, checks and bulk-updates sale events stored as SaleEvent rows in the shared BusinessEvent
 * table. Most methods work through a caller-supplied unit of work, using LINQ queries or named SQL
 * queries run through Dapper or the dynamic query context. Two count methods open their own unit
 * of work from the company file instead. New events and lines come from the sale event factory
 * supplied by the base class, which GetDuplicateItem also uses to rebuild each line of a copied
 * event. Bulk updates such as card merging, document actions and online payment methods are
 * written as set-based UpdateSet statements rather than by loading entities.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	public class SaleEventRepository : BusinessEventBaseRepository<ISAPISaleEvent>, ISaleEventRepository,
		ICombineAccounts, ICombineCards, IStartNewFinancialYear
	{
		/// <summary>
		/// Set once in the constructor by casting the base class's factory, so a base factory of
		/// any other type makes construction throw InvalidCastException.
		/// </summary>
		private readonly ISaleEventFactory _factory;

		#region Constructors

		public SaleEventRepository(IProductProfile profile)
			: base(profile)
		{
			_factory = (ISaleEventFactory)GetFactory();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Takes the base copy, copies the credit terms, then rebuilds each source line in order as
		/// a fresh line of the same kind with its value-type members copied. Financial and
		/// historical lines get the result of calling Duplicate() on the source tax transaction,
		/// not the source's reference.
		/// </summary>
		public override ISAPISaleEvent GetDuplicateItem(ISAPISaleEvent other)
		{
			var duplicate = base.GetDuplicateItem(other);
			InterfaceCopier.CopyReferenceAndValueType(duplicate.CreditTerms, other.CreditTerms);

			foreach (var line in other.Lines)
			{
				// A line type that GetLineType does not recognise throws NotImplementedException
				// here, so the whole duplicate fails partway through.
				var duplicateLine = GetLineType(line);

				// Only value-type members are copied, so the tax transaction, a reference, is
				// dealt with in the branches below.
				LinqEntityCopier.CopyValueTypes(duplicateLine, line, false);

				// A null tax transaction on the source is skipped, leaving the new line's tax
				// transaction as the factory created it.
				if (line is ISaleEventFinancialLine && ((ISaleEventFinancialLine)line).TaxTransaction != null)
				{
					var financialLine = (ISaleEventFinancialLine)line;
					((ISaleEventFinancialLine)duplicateLine).TaxTransaction = (ITaxTransaction)((TaxTransaction)financialLine.TaxTransaction).Duplicate();
				}
				else if (line is ISaleEventHistoricalLine && ((ISaleEventHistoricalLine)line).TaxTransaction != null)
				{
					var historicalLine = (ISaleEventHistoricalLine)line;
					((ISaleEventHistoricalLine)duplicateLine).TaxTransaction = (ITaxTransaction)((TaxTransaction)historicalLine.TaxTransaction).Duplicate();
				}

				duplicate.Lines.Add(duplicateLine);
			}

			return duplicate;
		}

		public IEnumerable<ISAPISaleEvent> GetSaleEventsByInvoiceNo(IUnitOfWork uow, string invoiceNo)
		{
			// Matches the number as given or left-padded with zeros to eight characters, so "123"
			// also finds a sale described as "00000123". A value of eight or more characters pads
			// to itself.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(x => x.Description == invoiceNo ||
																						  x.Description == invoiceNo.PadLeft(8, '0')).ToList();
		}

		public IEnumerable<ISAPISaleEvent> GetSaleEventsByReferenceForCard(IUnitOfWork uow, string referenceForCard)
		{
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(x => x.ReferenceForCard == referenceForCard).ToList();
		}

		private ISaleEventLineBase GetLineType(ISaleEventLineBase line)
		{
			// Tests run top to bottom and the first matching interface wins, so a line
			// implementing several of these interfaces takes the earliest type listed.
			if (line is ISaleEventLine) return GetNewLine();
			if (line is ISaleEventItemLine) return GetNewItemLine();
			if (line is ISaleEventFreightLine) return GetNewFreightLine();
			if (line is ISaleEventSubTotalLine) return GetNewSubTotalLine();
			if (line is ISaleEventHeaderLine) return GetNewHeaderLine();
			if (line is ISaleEventTimeBillingLine) return GetNewTimeBillingLine();
			if (line is ISaleEventMiscellaneousLine) return GetNewMiscellaneousLine();
			if (line is ISaleEventProfessionalLine) return GetNewProfessionalLine();
			if (line is ISaleEventHistoricalLine) return GetNewHistoricalLine();
			throw new NotImplementedException();
		}

		public int GetBusinessEventCreatedByScreenById(IUnitOfWork uow, int id)
		{
			// The cast assumes the CreatedByScreen property is stored as an EventPropertyInt. Any
			// other subtype throws InvalidCastException instead of returning 0.
			var screenPropEntity = (EventPropertyInt)uow.GetTable<EventProperty>().FirstOrDefault(
				x => x.BusinessEventId == id && x.Name == EventPropertyKeys.CreatedByScreen);

			// Events without the property report 0.
			if (screenPropEntity == null) return 0;

			return screenPropEntity.ValueInt;
		}

		#endregion

		#region Factory methods

		/// <summary>
		/// The factory methods in this region pass straight through to the sale event factory and
		/// add no logic of their own.
		/// </summary>
		public ISAPISaleEvent GetNewItem(ISAPISaleEventTemplate eventTemplate)
		{
			return _factory.GetNewItem(eventTemplate);
		}

		public ISAPISaleEventLine GetNewLine()
		{
			return _factory.GetNewLine();
		}

		public ISAPISaleEventItemLine GetNewItemLine()
		{
			return _factory.GetNewItemLine();
		}

		public ISAPISaleEventFreightLine GetNewFreightLine()
		{
			return _factory.GetNewFreightLine();
		}

		public ISAPISaleEventSubTotalLine GetNewSubTotalLine()
		{
			return _factory.GetNewSubTotalLine();
		}

		public ISAPISaleEventHeaderLine GetNewHeaderLine()
		{
			return _factory.GetNewHeaderLine();
		}

		public ISAPISaleEventTimeBillingLine GetNewTimeBillingLine()
		{
			return _factory.GetNewTimeBillingLine();
		}

		public ISAPISaleEventMiscellaneousLine GetNewMiscellaneousLine()
		{
			return _factory.GetNewMiscellaneousLine();
		}

		public ISAPISaleEventProfessionalLine GetNewProfessionalLine()
		{
			return _factory.GetNewProfessionalLine();
		}

		public ISAPISaleEventHistoricalLine GetNewHistoricalLine()
		{
			return _factory.GetNewHistoricalLine();
		}

		public IInvoicePaymentSchedule GetNewPaymentSchedule()
		{
			return _factory.GetNewPaymentSchedule();
		}

		public ISAPISaleEvent GetSaleEvent(ISAPISaleOrder saleOrder)
		{
			return _factory.GetSaleEvent(saleOrder);
		}

		public ISAPISaleEvent GetSaleEvent(ISAPISaleQuote saleQuote)
		{
			return _factory.GetSaleEvent(saleQuote);
		}

		public string GetNextAvailableEventIdOrNull(IUnitOfWork uow, List<string> eventIds)
		{
			var con = ((HuxleyDataContext) uow).Connection;

			// Asks the database which of the candidate ids are already used by sale events. Only
			// the ids the query returns are treated as taken.
			var items = SqlMapper.Query<string>(con,
				SqlQueries.Init(con).Sale_SelectEventIdsExist, new { eventIds });

			// Example: candidates "00000012", "00000010" and "00000011" with "00000010" taken give
			// "00000011". The result is null when every candidate is taken or the list is empty.
			return eventIds.Except(items).OrderBy(e => e).FirstOrDefault();
		}
		#endregion

		#region IRepository<ISAPISaleEvent> Members

		public bool IsDuplicateSaleEvent(IUnitOfWork uow, string eventId)
		{
			// An id counts as a duplicate if any sale event, sale order or sale quote uses it. The
			// checks stop at the first hit, so later managers are not queried.
			return ((SaleEventManager)GetManager(uow)).DoesEventExist(eventId) ||
				   IsDuplicateSaleOrder(uow, eventId) ||
				   IsDuplicateSaleQuote(uow, eventId);
		}

		private bool IsDuplicateSaleOrder(IUnitOfWork uow, string eventId)
		{
			return ManagerFactory.GetSaleOrderManager(uow).DoesOrderExist(eventId);
		}

		private bool IsDuplicateSaleQuote(IUnitOfWork uow, string eventId)
		{
			return ManagerFactory.GetSaleQuoteManager(uow).DoesQuoteExist(eventId);
		}

		public bool EventIdExists(IUnitOfWork uow, string eventId)
		{
			return ((SaleEventManager)GetManager(uow)).IsEventAvailable(eventId);
		}

		public bool IsDuplicateEventId(IUnitOfWork uow, string eventId, int excludeThisRecordId)
		{
            // The record id passed in is left out of the check, so an event being edited is not
            // compared against itself.
            return ((SaleEventManager)GetManager(uow)).IsEventAvailable(eventId, excludeThisRecordId);
		}

        public string IsDuplicateCustomerPo(IUnitOfWork uow, int customerId, string customerPo, int excludeThisRecordId)
		{
			// The manager takes the PO before the customer id, which is the reverse of this
			// method's parameter order. The return value is the clashing event's id from that
			// manager.
			return ((SaleEventManager)GetManager(uow)).GetDuplicateEventIdByCustomerPO(customerPo, customerId, excludeThisRecordId);
		}

		#endregion

		#region ISaleEventRepository Members

		public bool IsSalesExistsByCustomer(IUnitOfWork uow, int customerId)
		{
			// The scalar count becomes a boolean, so any nonzero result is true.
			return Convert.ToBoolean((uow as IDynamicQueryContext).ExecuteScalar<int>(SqlQueries.Init(uow.Connection).SaleEvent_HasReferenceCardId, new { customerId }));
		}

		public int GetSalesByCustomerCount(ISAPICompanyFile companyFile, int customerId)
		{
		    // A customer that has not been saved yet returns 0 without opening a unit of work.
		    if (customerId.IsNew()) return 0;

			using (var uow = companyFile.GetNewUnitOfWork(true))
			{
				return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Count(s => s.CardId == customerId);
			}
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByCustomerAndOpenStatus(IUnitOfWork uow, int customerId, bool isOpen)
		{
			// The card filter runs in the store query, but IsOpen is tested in memory on every
			// loaded sale for the customer. The result is deferred, so the unit of work must stay
			// open while it is enumerated.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(s => s.CardId == customerId).AsEnumerable().Where(s => s.IsOpen == isOpen);
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByCustomerAndCreditStatus(IUnitOfWork uow, int customerId, bool isCredit)
		{
			// Same shape as the open-status query: the card filter runs in the database, and
			// IsOverpaid is tested in memory on the loaded rows.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(s => s.CardId == customerId).AsEnumerable().Where(s => s.IsOverpaid == isCredit);
		}

		public int GetSalesByCustomer(ISAPICompanyFile companyFile, int customerId, int[] eventIds)
		{
			// An empty id array or an unsaved customer returns 0 before any unit of work is
			// opened.
			if (eventIds.Count() == 0) return 0;
			if (customerId.IsNew()) return 0;

			using (var uow = companyFile.GetNewUnitOfWork(true))
			{
				// Counts any BaseTransferEvent, not only sale events, whose record id is in the
				// list and whose card matches.
				return uow.GetTable<BusinessEvent>().OfType<BaseTransferEvent>().Count(s => s.CardId == customerId && eventIds.Contains(s.RecordID));
			}
		}

		public int GetSalesByJobIdCount(IUnitOfWork uow, int jobId)
		{
			// A sale counts once if at least one of its lines is on the job, however many lines
			// match.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByJobId(IUnitOfWork uow, int jobId)
		{
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>()
				.Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByTaxCodeId(IUnitOfWork uow, int taxCodeId)
		{
			// Matches through each line's tax transaction, so a sale is included when any one of
			// its lines uses the tax code.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(s => s.BusinessEventLine.Any(l => l.TaxTransaction.TaxCodeId == taxCodeId));
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByOriginatingQuoteId(IUnitOfWork uow, int id)
		{
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(s => s.SourceSaleQuoteId == id);
		}

		public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPISaleEvent> query)
		{
			// The caller's query runs against sale events only. The same table setup is repeated
			// in HasAnyItems and GetItems.
			var table = uow.GetTable<BusinessEvent>().OfType<SaleEvent>();

			return query.DoQueryCount(table);
		}

		public IEventIdentifier GetMostRecentValidDisplayID(IUnitOfWork uow)
		{
			// The count's ordering has no effect on the result. It only sets how many steps the
			// loop below may take.
			int totalCount = (from s in uow.GetTable<BusinessEvent>().OfType<SaleEvent>()
							  orderby s.RecordID descending
							  select s).Count();

			// Runs one query per step, fetching the i-th newest sale by RecordID. If the newest
			// parses with sequence number 0 and the next with 42, the second step returns the
			// latter.
			for (int i = 0; i < totalCount; i++)
			{
				var se = (from s in uow.GetTable<BusinessEvent>().OfType<SaleEvent>()
						  orderby s.RecordID descending
						  select s).Skip(i).FirstOrDefault();

				// Returns null if rows disappear between the count and this fetch.
				if (se == null)
					return null;

				var evId = EventIdentifier.From(se.Description);
				if (evId.SequenceNumber != 0)
				{
					return evId;
				}
			}

			return null;
		}

		public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleEvent> query)
		{
			var table = uow.GetTable<BusinessEvent>().OfType<SaleEvent>();
			return query.DoQueryAny(table);
		}

		public IEnumerable<ISAPISaleEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPISaleEvent> query)
		{
			var table = uow.GetTable<BusinessEvent>().OfType<SaleEvent>();
			return query.DoQuery(table);
		}

		public DateTime GetLastPaymentSettlementDate(IUnitOfWork uow, int saleEventId)
		{
			var paymentIds = uow.GetTable<BusinessEventLine>().OfType<ReceivePaymentToSaleEventLine>()
				.Where(rp => rp.SaleEventId == saleEventId)
				.Select(x => x.ParentBusinessEventId).ToList();

			var sellReturnSettlementIds = uow.GetTable<BusinessEventLine>().OfType<SettleSaleReturnToSaleEventLine>()
				.Where(ss => ss.SaleEventId == saleEventId)
				.Select(x => x.ParentBusinessEventId).ToList();

			// Union removes a parent event that appears among both payments and sale-return
			// settlements.
			var ids = paymentIds.Union(sellReturnSettlementIds).ToList();

			// The nullable cast makes Max return null instead of throwing when no ids match, so a
			// sale with no settlements yields DateTime.MinValue.
			return uow.GetTable<BusinessEvent>()
				.Where(be => ids.Contains(be.RecordID))
				.Select(be => (DateTime?)be.DateOccurred)
				.Max() ?? DateTime.MinValue;
		}

		public DateTime GetLastPaymentSettlementDateExcludingThisPayment(IUnitOfWork uow, int saleEventId, int paymentId)
		{
			// Lines whose parent event is paymentId are dropped from both the payment and the
			// settlement sources. This gives the latest settlement date as it would be without
			// that payment.
			var paymentIds = uow.GetTable<BusinessEventLine>().OfType<ReceivePaymentToSaleEventLine>()
				.Where(rp => rp.SaleEventId == saleEventId && rp.ParentBusinessEventId != paymentId)
				.Select(x => x.ParentBusinessEventId).ToList();

			var sellReturnSettlementIds = uow.GetTable<BusinessEventLine>().OfType<SettleSaleReturnToSaleEventLine>()
				.Where(ss => ss.SaleEventId == saleEventId && ss.ParentBusinessEventId != paymentId)
				.Select(x => x.ParentBusinessEventId).ToList();

			var ids = paymentIds.Union(sellReturnSettlementIds).ToList();

			return uow.GetTable<BusinessEvent>()
				.Where(be => ids.Contains(be.RecordID))
				.Select(be => (DateTime?)be.DateOccurred)
				.Max() ?? DateTime.MinValue;
		}

		public IEnumerable<ISAPISaleEvent> GetSalesByActivitySlipTransactionId(IUnitOfWork uow, int id)
		{
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>()
				.Where(s => s.ActivitySlipTransactionId == id);
		}

		public ISAPISaleEvent GetDuplicateItemByCustomerPO(IUnitOfWork uow, int cardId, string referenceForCard, int? excludeThisRecordID = null)
		{
			// Returns null when no sale matches. If several match, which one is returned depends
			// on the store's default order.
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>()
			   .FirstOrDefault(s => s.CardId == cardId && s.ReferenceForCard == referenceForCard
				   && (excludeThisRecordID == null || s.RecordID != excludeThisRecordID));
		}

		public Dictionary<int, int> GetSaleEventIdListBySourceSaleOrderIdList(IUnitOfWork uow, List<int> saleOrderIdList)
		{
			// Maps each source sale order id to its sale event id. Two sale events from the same
			// order make ToDictionary throw ArgumentException.
			return uow.GetTable<BusinessEvent>()
				.OfType<SaleEvent>()
				.Where(i => saleOrderIdList.Contains(i.SourceSaleOrderId.GetValueOrDefault(0)))
				.Select(l => new { OrderId = l.SourceSaleOrderId.Value, l.Id }).ToDictionary(l => l.OrderId, l => l.Id);
		}

		public IEnumerable<ISAPISaleEvent> GetSaleEventsByReversedSaleEventId(IUnitOfWork uow, int saleEventId)
		{
			return uow.GetTable<BusinessEvent>().OfType<SaleEvent>().Where(s => s.ReversalBusinessEventId == saleEventId);
		}

		public IEnumerable<ISAPISaleLineProjection> GetSaleEventLines(IUnitOfWork uow, int templateId)
		{
			// As the quote's and order's lines: only time billing lines, and the inner join drops
			// a line whose ActivityId matches no activity.
			var lines =
				from line in uow.GetTable<BusinessEventLine>().OfType<SaleEventTimeBillingLine>()
				join act in uow.GetTable<Activity>() on line.ActivityId equals act.RecordID
				where line.ParentBusinessEventId == templateId
				select new SaleLineProjection { Activity = act };

			// The list is built here, so the query runs while the unit of work is open. Only
			// Activity is filled in each projection.
			return lines.ToList();
		}
		#endregion
		#region ISaleEventRepository Implementation

		public bool IsDiscountEvent(IUnitOfWork uow, int id)
		{
			var ctx = uow as IDynamicQueryContext;

			// A unit of work that cannot run dynamic queries simply reports false.
			if (ctx == null) return false;

			var item = ctx.ExecuteQuery<dynamic>(SqlQueries.Init(uow.Connection).SaleEvent_SelectById, new { id, type = (int)BusinessEventType.SaleEvent }).FirstOrDefault();

			if (item == null)
			{
				return false;
			}

			// Built with an empty line set, because only Origin is read from the event.
			SaleEvent saleEvent = SaleEvent.CreateFromDynamic(item, new NotifyingHashSet<SaleEventLineBase>());

			return saleEvent.Origin == VoucherOrigin.Discount;
		}
		#endregion

		#region ICombineAccounts Members
		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// The account merge over sale events and their lines is done entirely by the generic
			// combiner.
			AccountCombiner.CombineAccountsForEvents<SaleEvent, SaleEventLineBase>(unitOfWork, accountPair);
		}
		#endregion

		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			// Two separate set-based updates move the secondary card's references to the primary
			// card: one for the customer and one for the salesperson.
			unitOfWork.UpdateSet<BusinessEvent, SaleEvent>(_x => _x.CardId == cardPair.SecondaryCardId, new ColumnAssignment<SaleEvent, int?>(_x => _x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
			unitOfWork.UpdateSet<BusinessEvent, SaleEvent>(_x => _x.SalesPersonId == cardPair.SecondaryCardId, new ColumnAssignment<SaleEvent, int?>(_x => _x.SalesPersonId, cardPair.PrimaryCardId, unitOfWork.Connection));
		}

		/// <summary>
		/// Performs bulk update of SaleEvent Document action
		/// </summary>
		/// <param name="eventIds">Collection of Event Recordids</param>
		/// <param name="documentActionPerformed">Action to be performed</param>
		public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds, DocumentAction documentActionPerformed)
		{
			// Get a projection of sale that has IDs matching outer collection of id and
			// document action of print/email.
			var tuples = uow.GetTable<BusinessEvent>()
				.OfType<SaleEvent>()
				.Where(e => eventIds.Contains(e.RecordID))
				.Select(e => new { e.RecordID, e.DeliveryIntention, e.DeliveryAction }).ToList();

			// Issues one update per event. Item1 holds the next delivery intention and Item2 the
			// next delivery action, as computed from the performed action and the event's current
			// values.
			foreach (var tuple in tuples)
			{
				var actions = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)tuple.DeliveryIntention, (DocumentAction)tuple.DeliveryAction);

				// update all the extracted deliveryIntention and deliveryAction values
				uow.UpdateSet<BusinessEvent, SaleEvent>(_x => _x.RecordID == tuple.RecordID,
					new ColumnAssignment<SaleEvent, int>(_x => _x.DeliveryIntention, (int)actions.Item1, uow.Connection),

					new ColumnAssignment<SaleEvent, int>(_x => _x.DeliveryAction, (int)actions.Item2, uow.Connection)
					);
			}
		}

		/// <summary>
		/// Selects the ids of eligible events first, then updates them and returns those same ids.
		/// An empty list is returned when nothing qualifies.
		/// </summary>
		public List<int> UpdateOnlinePaymentMethod(IUnitOfWork uow, DateTime cutoffDateExclusive, int onlinePaymentMethod)
		{
			var filter = BuildEligibleForOnlinePaymentMethodUpdateFilter(cutoffDateExclusive, onlinePaymentMethod);
			var ids = uow.GetTable<BusinessEvent>()
				.OfType<SaleEvent>()
				.Where(filter)
				.Select(e => e.RecordID)
				.ToList();

			if (ids.Count == 0)
				return ids;

			// The block size is set on the unit of work itself, so it stays at 500 after this
			// method returns.
			uow.ParameterBlockSize = 500; // keep the parameter count below 2100 in the next query

			// For example, 1,200 ids are split into blocks of 500, 500 and 200, which gives three
			// update statements.
			foreach (var idBlock in ids.Split(uow.ParameterBlockSize))
			{
				// update the selected events' online payment method values
				uow.UpdateSet<BusinessEvent, SaleEvent, int>(null,
					new ItemSetSpecifier<SaleEvent, int>
					{
						PropertySelector = _x => _x.RecordID,
						Values = idBlock,
						IncludeItems = true
					},
					new ColumnAssignment<SaleEvent, int?>(_x => _x.OnlinePaymentMethod, onlinePaymentMethod, uow.Connection)
					);
			}

			return ids;
		}

		private static System.Linq.Expressions.Expression<Func<SaleEvent, bool>> BuildEligibleForOnlinePaymentMethodUpdateFilter(DateTime cutoffDateExclusive, int onlinePaymentMethod)
		{
			// Keeps sale events modified strictly before the cutoff that still have a positive
			// balance. For example, 100 plus 10 tax with 50 applied leaves 60 and qualifies, while
			// 100 plus 10 with 110 applied leaves 0 and is excluded.
			var baseFilter = ((System.Linq.Expressions.Expression<Func<SaleEvent, bool>>)(sale =>
				sale.Type == (int)BusinessEventType.SaleEvent
				&& sale.LastModified < cutoffDateExclusive
				&& (sale.CachedAmount + sale.CachedTaxAmount) - sale.AppliedAmount > 0
				));

			// A method of 0 only touches sales with no method set. Any other value also replaces a
			// different existing method but leaves sales that already have it.
			if (onlinePaymentMethod == 0)
			{
				return baseFilter.And(sale => sale.OnlinePaymentMethod == null);
			}
			else
			{
				return baseFilter.And(sale => sale.OnlinePaymentMethod == null || sale.OnlinePaymentMethod != onlinePaymentMethod);
			}
		}

		void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
		{
			// The financial-year rollover for sale events is handled entirely by the shared
			// generic helper.
			StartNewFinancialYear.StartNewFinancialYearForEvents<SaleEvent>(unitOfWork, startOfNewFinancialYear);
		}
	}
}
