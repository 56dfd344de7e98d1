using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Core.API;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using ISAPICashPaymentEvent = VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEvent;
using ISAPICashPaymentEventFinanceChargeLine = VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventFinanceChargeLine;
using ISAPICashPaymentEventLine = VALNEVIK.Huxley.Services.API.Events.ISAPICashPaymentEventLine;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	/// <summary>
	/// Handles both spend and receive cash payments through one event type, and also takes part in
	/// combining accounts and cards and in starting a new financial year.
	/// </summary>
	public class CashPaymentEventRepository : BusinessEventBaseRepository<ISAPICashPaymentEvent>,
		ICashPaymentEventRepository, ICombineAccounts, ICombineCards, IStartNewFinancialYear
	{
		private readonly ICashPaymentEventFactory _factory;

		public CashPaymentEventRepository(IProductProfile profile)
			: base(profile)
		{
			// The base class gives back the factory; this cast assumes it is always an
			// ICashPaymentEventFactory and throws at construction if it is not.
			_factory = (ICashPaymentEventFactory) GetFactory();
		}

		/// <summary>
		/// Stores an entity in the underlying data storage for later retrieval. This method is Custom Implemented to return the recordId
		/// <para>This may be Sales or Purchases Cash Payments.</para>
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="aggregate">The cash payment to insert</param>
		public override void Insert(IUnitOfWork uow, ISAPICashPaymentEvent aggregate)
		{
			// The lines are put in order before the base insert so that they are stored in a
			// consistent sequence; Update does the same so that lines added or removed since the
			// last save are ordered again.
			OrderList(aggregate.Lines.Cast<IOrderedItem>());
			base.Insert(uow, aggregate);
		}

		/// <summary>
		/// Updates the Cash Payment instance in the underlying data storage using the current state of the instance.
		/// <para>This may be Sales or Purchases Cash Payments.</para>
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="aggregate">The cash payment to update</param>
		public override void Update(IUnitOfWork uow, ISAPICashPaymentEvent aggregate)
		{
			OrderList(aggregate.Lines.Cast<IOrderedItem>());
			base.Update(uow, aggregate);
		}

		#region Factory Methods

		/// <summary>
		/// Get new UI SAPI line
		/// </summary>
		/// <returns>New UI SAPI line</returns>
		public ISAPICashPaymentEventLine GetNewLine()
		{
			return _factory.GetNewLine();
		}

		/// <summary>
		/// Get new Finance Charge line
		/// </summary>
		/// <returns>New Finance Charge line</returns>
		public ISAPICashPaymentEventFinanceChargeLine GetNewFinanceChargeLine()
		{
			return _factory.GetNewFinanceChargeLine();
		}

		/// <summary>
		/// Get a new ElectronicPaymentFromCashPayment line type.
		/// </summary>
		public ICashPaymentEventElectronicPaymentFromCashPaymentLine GetNewElectronicPaymentFromCashPaymentLine()
		{
			return _factory.GetNewElectronicPaymentFromCashPaymentLine();
		}

		/// <summary>
		/// Get a new ElectronicPaymentFromPayBill line Type.
		/// </summary>
		public ICashPaymentEventElectronicPaymentFromPayBillLine GetNewElectronicPaymentFromPayBillLine()
		{
			return _factory.GetNewElectronicPaymentFromPayBillLine();
		}

		/// <summary>
		/// Get a new ElectronicPaymentFromEmployeePayment line type.
		/// </summary>
		public ICashPaymentEventElectronicPaymentFromEmployeePaymentLine
			GetNewElectronicPaymentFromEmployeePaymentLine()
		{
			return _factory.GetNewElectronicPaymentFromEmployeePaymentLine();
		}

		public ICashPaymentEventElectronicPaymentFromPayLiabilityLine GetNewElectronicPaymentFromPayLiabilityLine()
		{
			return _factory.GetNewElectronicPaymentFromPayLiabilityLine();
		}
		/// <summary>
		/// Returns a cash payment, initialized with values from the specified template.
		/// <para>This may be Sales or Purchases Cash Payments, depending on the template)</para>
		/// </summary>
		/// <param name="eventTemplate">The template for the event type we want. </param>
		/// <returns>A new ISAPICashPaymentEvent</returns>
		public new ISAPICashPaymentEvent GetNewItem(ISAPICashPaymentEventTemplate eventTemplate)
		{
			return _factory.GetNewItem(eventTemplate);
		}

		/// <summary>
		/// Returns a cash payment Adjusment Line
		/// </summary>
		public ISAPICashPaymentEventAdjustmentLine GetNewAdjustmentLine()
		{
			return _factory.GetNewAdjustmentLine();
		}
		#endregion

		#region Queries

		/// <summary>
		/// Returns the count of Cash Payments (Purchases or Sales) associated with a Job.
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="jobId">The job Id to use for the query.</param>
		public int GetCashPaymentByJobIdCount(IUnitOfWork uow, int jobId)
		{
			// A payment counts once when any of its lines uses the job, however many lines match.
			return
				uow.GetTable<BusinessEvent>()
					.OfType<CashPaymentEvent>()
					.Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
		}

		/// <summary>
		/// Returns a collection of Cash Payments (Purchases or Sales) associated with a Job.
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="jobId">The job Id to use for the query.</param>
		public IEnumerable<ISAPICashPaymentEvent> GetCashPaymentByJobId(IUnitOfWork uow, int jobId)
		{
			return
				uow.GetTable<BusinessEvent>()
					.OfType<CashPaymentEvent>()
					.Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId));
		}

		/// <summary>
		/// Returns a collection of Cash Payments (Purchases or Sales) associated with a specified Tax Code.
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="taxCodeId">The Tax Code Id to use for the query.</param>
		public IEnumerable<ISAPICashPaymentEvent> GetCashPaymentByTaxCodeId(IUnitOfWork uow, int taxCodeId)
		{
			// Only lines that have a tax transaction can match this filter.
			return uow.GetTable<BusinessEvent>()
					.OfType<CashPaymentEvent>()
					.Where(s => s.BusinessEventLine.Any(l => l.TaxTransaction.TaxCodeId == taxCodeId));
		}

		/// <summary>
		/// Returns a collection of Cash Payments (either Spends or Receives) which match the criteria specified in the supplied query
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="query">The query to use for filtering the results</param>
		/// <returns>Matching Cash Payments</returns>
		public IEnumerable<ISAPICashPaymentEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPICashPaymentEvent> query)
		{
			// Filtering is left to the caller's query, which is applied to all cash payments, both
			// spent and received.
			var i = uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>();
			return query.DoQuery(i);
		}

		/// <summary>
		/// Returns the count of Cash Payments (either Spends or Receives) which match the criteria specified in the supplied query
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="query">The query to use for filtering the results</param>
		/// <returns>Matching Cash Payments</returns>
		public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPICashPaymentEvent> query)
		{
			var i = uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>();
			return query.DoQueryCount(i);
		}

		/// <summary>
		/// Checks if an event that is a duplicate of the event id provided, exists.
		/// </summary>
		/// <param name="eventId">Description value for the event. This will be validate for duplicates.</param>
		/// <param name="thisRecordId">The id of the event in question. This record will be excluded from the result.</param>
		public bool IsDuplicateCashPaymentEvent(IUnitOfWork uow, string eventId, int? thisRecordId)
		{
			bool isDuplicate = false;
			// A null record id becomes 0 so the comparison below still runs; this assumes no
			// stored event has RecordID 0, so every match then counts as a duplicate.
			if (!thisRecordId.HasValue)
			{
				thisRecordId = 0;
			}

			// The check reads every BusinessEvent, not only cash payments, so a description
			// already used by any other event type also counts as a duplicate.
			if (uow.GetTable<BusinessEvent>().Any(e => e.Description == eventId && e.RecordID != thisRecordId))
			{
				isDuplicate = true;
			}

			return isDuplicate;
		}
		/// <summary>
		/// Determines whether a Cheque is already assigned to the supplied Bank Account.
		/// </summary>
		/// <param name="uow">The Unit of Work to use when executing the query.</param>
		/// <param name="eventToValidate">The Bank Payment containing the details of t Bank Account and cheque number to use.</param>
		/// <returns><c>true</c> if another Bank Payment exists which uses the same Bank Account and Cheque Number; otherwise <c>false</c></returns>
		public bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate)
		{
			var manager = (ICashPaymentEventManager) GetManager(uow);
			return manager.IsDuplicateChequeExists(eventToValidate);
		}

		/// <summary>
		/// Determines whether the supplied event is included in an electronic payment.
		/// </summary>
		/// <param name="uow">The Unit of Work to use when executing the query.</param>
		/// <param name="be">The event to check.</param>
		/// <returns><c>true</c> if the event is a Cash Payment referenced by an electronic payment line; otherwise <c>false</c></returns>
		public bool IsIncludedInElectronicPayment(IUnitOfWork uow, ISAPIBusinessEvent be)
		{
			int evtId = be.Id;

			if (be is ISAPICashPaymentEvent)
			{
				// Only cash payments can be referenced by an electronic payment line of this type,
				// so any other event type returns false without running a query.
				return uow.GetTable<BusinessEventLine>()
					.OfType<CashPaymentEventElectronicPaymentFromCashPaymentLine>()
					.Where(i => i.OriginalEventId == evtId).Count() > 0 ? true : false;
			}
			return false;
		}

		/// <summary>
		/// Sets the ReversalBusinessEventId property of any CashPaymentEvents that reference the specified eventId to NULL.
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="eventId">The <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.CashPaymentEvent">CashPaymentEvent</see>.Id</param>
		public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
		{
			// This is a set-based update, so it may clear the reversal link on several cash
			// payments at once without loading them.
			uow.UpdateSet<BusinessEvent, CashPaymentEvent>(
				x => x.ReversalBusinessEventId == eventId,
				new ColumnAssignment<CashPaymentEvent, int?>(x => x.ReversalBusinessEventId, null,
				                                             uow.Connection));
		}

		/// <summary>
		/// Gets cash payments identified by the list of payrefundIds, passed as parameter
		/// </summary>
		/// <param name="payRefundIds">list of payrefundIds</param>
		/// <returns>matching cashpayments</returns>
		public IEnumerable<ISAPICashPaymentEvent> GetCashPaymentsByPayRefundIds(IUnitOfWork uow,
																				IEnumerable<int> payRefundIds)
		{
			// The null filter comes first, so the "?? 0" fallback only makes the cast to int valid
			// in the expression; a payRefundIds list that contains 0 still never matches a missing
			// link.
			return
				uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>().Where(i => i.LinkedRefundId != null).
					Where(i => payRefundIds.Contains((int) (i.LinkedRefundId ?? 0)));

		}

		/// <summary>
		/// Gets cash payments identified by the list of payment ids, passed as parameter
		/// </summary>
		/// <param name="paymentIds">list of payment ids</param>
		/// <returns>matching cashpayments</returns>
		public IEnumerable<ISAPICashPaymentEvent> GetCashPaymentsByPaymentIds(IUnitOfWork uow,
																			  IEnumerable<int> paymentIds)
		{
			// As with refunds, rows with no customer payment are left out before the cast, so the
			// "?? 0" fallback never makes them match an id of 0.
			return
				uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>().Where(i => i.CustomerPaymentId != null).
					Where(i => paymentIds.Contains((int)(i.CustomerPaymentId ?? 0)));

		}

		/// <summary>
		/// Determines whether any cash payments are linked to the specified refund
		/// </summary>
		/// <param name="refundEventId">id of the refund event</param>
		/// <returns><c>true</c> if a linked cash payment exists; otherwise <c>false</c></returns>
		public bool HasAnySubTransactionsForRefund(IUnitOfWork uow,
												   int refundEventId)
		{
			return uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>().Any(l => l.LinkedRefundId == refundEventId);
		}

		#endregion

		#region Aspects

		/// <summary>
		/// Gets called when a pair of accounts are combined into one.
		/// </summary>
		/// <param name="unitOfWork">The unit of work on which the action should be performed.</param>
		/// <param name="accountPair">The pair of accounts that are being combined</param>
		void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
		{
			// Account merging covers both the event header and lines of type
			// CashPaymentEventLineBase, via the shared combiner.
			AccountCombiner.CombineAccountsForEvents<CashPaymentEvent, CashPaymentEventLineBase>(unitOfWork, accountPair);
		}

		/// <summary>
		/// Gets called when a pair of cards are combined into one.
		/// </summary>
		/// <param name="cardPair">The pair of cards that are being combined</param>
		void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
		{
			// Every cash payment on the secondary card is moved to the primary card in a single
			// set update; lines are not touched here.
			unitOfWork.UpdateSet<BusinessEvent, CashPaymentEvent>(
				x => x.CardId == cardPair.SecondaryCardId,
				new ColumnAssignment<CashPaymentEvent, int?>(x => x.CardId, cardPair.PrimaryCardId, unitOfWork.Connection));
		}

		#region Expense Reimbursement Methods

		/// <summary>
		/// Sets the specified <see cref="ICashPaymentEvent">Purchase Cash Payment</see> line's IsReimbursed status to true
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="eventId">The Event Id of the <see cref="ICashPaymentEvent">Cash Payment</see></param>
		/// <param name="lineId">The Id of the <see cref="ICashPaymentEventLineBase">Cash Payment Line</see></param>
		public void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId)
		{
			SetReimburseStatus(uow, eventId, lineId, true);
		}

		/// <summary>
		/// Sets the specified <see cref="ICashPaymentEvent">Purchase Cash Payment</see> line's IsReimbursed status to false
		/// </summary>
		/// <param name="uow">Unit of Work</param>
		/// <param name="eventId">The Event Id of the <see cref="ICashPaymentEvent">Cash Payment</see></param>
		/// <param name="lineId">The Id of the <see cref="ICashPaymentEventLineBase">Cash Payment Line</see></param>
		public void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId)
		{
			SetReimburseStatus(uow, eventId, lineId, false);
		}

		private void SetReimburseStatus(IUnitOfWork uow, int eventId, int lineId, bool isReimbursed)
		{
			// Single throws if the event or the line is missing or appears more than once, so a
			// bad id fails loudly and no flag is set in silence.
			uow.GetTable<BusinessEvent>()
				.OfType<CashPaymentEvent>()
				.Single(e => e.RecordID == eventId)
				.Lines.Single(l => l.Id == lineId)
				.IsReimbursed = isReimbursed;

			// The flag is changed on a tracked entity, so nothing is saved until SubmitChanges
			// runs here; the change is committed right away, not left for the caller.
			uow.SubmitChanges();
		}
		#endregion
		#endregion

		#region Document Action Methods
		/// <summary>
		/// Moves each listed cash payment to its next delivery intention and action after a
		/// document action has been performed; ids that match no cash payment are skipped.
		/// </summary>
		public void UpdateDocumentAction(IUnitOfWork uow, IEnumerable<int> eventIds,
										 DocumentAction documentActionPerformed)
		{
			// using select RecordId, DeliveryIntention,DeliveryAction from BusinessEvents where event recordId IN Eventids
			foreach (var cpEvent in (from e in uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>()
									 where eventIds.Contains(e.RecordID)
									 select new {e.RecordID, e.DeliveryIntention, e.DeliveryAction}).ToList())
			{
				// The next intention and action come from the action just performed together with
				// the event's current pair. Item1 is the new intention and Item2 the new action,
				// in the order they are written below.
				Tuple<DocumentAction, DocumentAction> actions =
					DocumentActionHelper.GetNextActionIntended(documentActionPerformed,
															   (DocumentAction) cpEvent.DeliveryIntention,
															   (DocumentAction) cpEvent.DeliveryAction);
				// Each event is written with its own set-based update, not through entity
				// tracking, so these changes do not wait for SubmitChanges.
				uow.UpdateSet<BusinessEvent, CashPaymentEvent>(
					x => x.RecordID == cpEvent.RecordID,
					new ColumnAssignment<CashPaymentEvent, int>(x => x.DeliveryIntention, (int) actions.Item1,
																uow.Connection),
					new ColumnAssignment<CashPaymentEvent, int>(x => x.DeliveryAction, (int) actions.Item2,
																uow.Connection));
			}
		}
		#endregion

		/// <summary>
		/// Marks a cheque as printed and keeps the event number in step with the cheque number
		/// actually printed.
		/// </summary>
		public int? UpdateChequeAlreadyPrinted(IUnitOfWork uow, int eventId, string chequeNumber)
		{
			// Single throws when no cash payment has this record id, so the caller must pass an id
			// that exists.
			CashPaymentEvent cashPaymentEvent = uow.GetTable<BusinessEvent>().OfType<CashPaymentEvent>().Single(e => e.RecordID == eventId);
			
			// The printed flag and any new cheque number are only set on the tracked entity; this
			// method does not submit, so the caller's unit of work must save them.
			cashPaymentEvent.ChequeAlreadyPrinted = true;

			// The account id is returned only when the stored number differs from the printed one,
			// so the caller can tell which account's cheque numbering may need an update; null
			// means the number did not change.
			if (cashPaymentEvent.EventId != chequeNumber)
			{
				cashPaymentEvent.EventId = chequeNumber;
				return cashPaymentEvent.AccountId;
			}

			return null;
		}

		/// <summary>
		/// Rollover is handled by the shared helper for CashPaymentEvent rows.
		/// </summary>
		void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
		{
			StartNewFinancialYear.StartNewFinancialYearForEvents<CashPaymentEvent>(unitOfWork, startOfNewFinancialYear);
		}
	}
}
