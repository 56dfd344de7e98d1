/*
 * Stores and queries employee payment events and their lines through a unit of work. New events,
 * lines, allocations and time data come from a factory obtained once in the constructor. The
 * HasReferenceTo… methods run existence queries over the event and line tables to report whether a
 * job, card, payroll category, account or time sheet entry is still in use. The remaining methods
 * change stored data: set-based column updates for delivery state, account merging and reference
 * clearing; queued deletes; and a rebuild of a line's job allocations when reimbursement changes.
 * Methods taking an IDataSession cast it to IUnitOfWork, so any other session type throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    /// <summary>
    /// Exposes payment events by their ISAPI interface and also takes part in account merging and
    /// new financial year processing through ICombineAccounts and IStartNewFinancialYear.
    /// </summary>
    public class EmployeePaymentEventRepository :
    Repository<ISAPIEmployeePaymentEvent>,
    IEmployeePaymentEventRepository, ICombineAccounts, IStartNewFinancialYear
    {
        /// <summary>
        /// Set only in the constructor and shared by every GetNew… method; the repository keeps no
        /// other state of its own.
        /// </summary>
        private readonly IEmployeePaymentEventFactory _factory;

        internal EmployeePaymentEventRepository(IProductProfile profile)
            : base(profile)
        {
            // The base class factory is cast here, so a profile whose factory does not implement
            // IEmployeePaymentEventFactory fails with InvalidCastException at construction rather
            // than at first use.
            _factory = (IEmployeePaymentEventFactory)GetFactory();
        }

        public IEmployeePaymentEvent GetNewItem(IEmployeePaymentTemplate employeePaymentTemplate)
        {
            return _factory.GetNewItem(employeePaymentTemplate);
        }

        public ISAPIEmployeePaymentEventLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        public bool HasEvents(IDataSession ds)
        {
            // Payment events share the BusinessEvent table with other event kinds, so OfType
            // narrows the query to payment events; Any stops at the first match.
            var q = (from e in ((IUnitOfWork)ds).GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                     select e);
            return q.Any();
        }

        public bool HasReferenceToEmployee(IDataSession ds, int cardId)
        {
            return (from e in ((IUnitOfWork)ds).GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where e.CardId == cardId
                    select e).Any();
        }

        public bool HasReferenceToJob(IDataSession ds, int jobId)
        {
            return (from j in ((IUnitOfWork)ds).GetTable<EmployeePaymentEventFinancialLineJobAllocation>()
                    where j.JobId == jobId
                    select j).Any();
        }

        public bool HasReferenceToDeductionPayrollCategory(IDataSession ds, int deductionPayrollCategoryId)
        {
            return (from d in ((IUnitOfWork)ds).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventDeductionLine>()
                    where d.PayrollCategoryId == deductionPayrollCategoryId
                    select d).Any();
        }

        public bool HasReferenceToEntitlementPayrollCategory(IDataSession ds, int entitlementPayrollCategoryId)
        {
            // Both queries always run because their results are stored before the OR; an
            // entitlement category may be referenced through an hourly wages line's
            // EntitlementPayrollCategoryId.
            var hasRefInHourlyWagesLine = (from d in ((IUnitOfWork)ds).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventHourlyWagesLine>()
                                           where d.EntitlementPayrollCategoryId == entitlementPayrollCategoryId
                                           select d).Any();

            // Entitlement lines carry the category in PayrollCategoryId instead, so both line
            // kinds must be checked for a complete answer.
            var hasRefInEntitlementLine = (from d in ((IUnitOfWork)ds).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventEntitlementLine>()
                                           where d.PayrollCategoryId == entitlementPayrollCategoryId
                                           select d).Any();

            return hasRefInHourlyWagesLine || hasRefInEntitlementLine;
        }

        public bool HasReferenceToExpensePayrollCategory(IDataSession session, int expensePayrollCategoryId)
        {
            return (from l in ((IUnitOfWork)session).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventExpenseLine>()
                    where l.PayrollCategoryId == expensePayrollCategoryId
                    select l).Any();
        }

        public bool HasReferenceToHourlyPayrollCategory(IDataSession session, int hourlyPayrollCategoryId)
        {
            return (from l in ((IUnitOfWork)session).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventHourlyWagesLine>()
                    where l.PayrollCategoryId == hourlyPayrollCategoryId
                    select l).Any();
        }

        public bool HasReferenceToSalaryPayrollCategory(IDataSession session, int salaryPayrollCategoryId)
        {
            // Salary categories are matched only against lines of type EmployeePaymentEventLine.
            return (from l in ((IUnitOfWork)session).GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventLine>()
                    where l.PayrollCategoryId == salaryPayrollCategoryId
                    select l).Any();
        }

        public bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId)
        {
            var uow = (IUnitOfWork)session;
            var res = (from l in uow.GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventSuperannuationDeductionAfterTaxLine>()
                       where l.PayrollCategoryId == superannuationPayrollCategoryId
                       select l).Any();
            // Each later query runs only when the earlier ones found nothing, checking after-tax
            // deductions, then before-tax deductions, then superannuation expenses.
            if (!res)
                res = (from l in uow.GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventSuperannuationDeductionBeforeTaxLine>()
                       where l.PayrollCategoryId == superannuationPayrollCategoryId
                       select l).Any();
            if (!res)
                res = (from l in uow.GetTable<EmployeePaymentEventLineBase>().OfType<EmployeePaymentEventSuperannuationExpenseLine>()
                       where l.PayrollCategoryId == superannuationPayrollCategoryId
                       select l).Any();
            return res;
        }

        public bool HasReferenceToTimeSheetEntry(IDataSession session, int timeSheetEntryId)
        {
            // Allocations with a null TimeSheetId never match, so an event whose allocations carry
            // no time sheet id reports false.
            return (from epe in ((IUnitOfWork)session).GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where epe.EmployeePaymentEventTimeAllocation.Any(alloc => alloc.TimeSheetId.HasValue && alloc.TimeSheetId.Value == timeSheetEntryId)
                    select epe).Count() > 0;
        }


        public bool IsDuplicateChequeExists(IUnitOfWork uow, ISAPIBaseTransferEvent eventToValidate)
        {
            // The duplicate check is delegated to the manager created for this unit of work.
            return ((IEmployeePaymentEventManager)GetManager(uow)).IsDuplicateChequeExists(eventToValidate);
        }

        public bool HasReferenceToChequeNumber(IUnitOfWork uow, string eventId, int recordId, int accountId)
        {
            // The cheque number is compared with Description, and the record being validated is
            // excluded by RecordID so an edited event is not flagged for its own number. Example:
            // if event 17 uses "1005" on account 3, checking event 18 with "1005" on account 3
            // returns true, while checking event 17 itself returns false.
            return (from e in uow.GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where e.Description == eventId &&
                          e.RecordID != recordId && e.AccountId == accountId
                    select e).Any();
        }

        public IEnumerable<ISAPIEmployeePaymentEvent> GetEmployeePaymentByJobId(IDataSession session, int jobId)
        {
            // The query is returned unexecuted and runs only when enumerated, so the session must
            // still be usable at that point; an event matches when any financial line has an
            // allocation to the job.
            return (from epe in ((IUnitOfWork)session).GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where epe.EmployeePaymentEventLine.OfType<EmployeePaymentEventFinancialLine>().Any(
                        l => l.EmployeePaymentEventFinancialLineJobAllocation.Any(ja => ja.JobId == jobId))
                    select epe);
        }

        public ISAPIEmployeePaymentEventTaxLine GetNewTaxLine()
        {
            return _factory.GetNewTaxLine();
        }

        public ISAPIEmployeePaymentEventEntitlementLine GetNewEntitlementLine()
        {
            return _factory.GetNewEntitlementLine();

        }

        public ISAPIEmployeePaymentEventDeductionLine GetNewDeductionLine()
        {
            return _factory.GetNewDeductionLine();
        }

        public ISAPIEmployeePaymentEventExpenseLine GetNewExpenseLine()
        {
            return _factory.GetNewExpenseLine();
        }

        public ISAPIEmployeePaymentEventHourlyWagesLine GetNewHourlyWagesLine()
        {
            return _factory.GetNewHourlyWagesLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationDeductionAfterTaxLine GetNewSuperannuationDeductionAfterTaxLine()
        {
            return _factory.GetNewSuperannuationDeductionAfterTaxLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationDeductionBeforeTaxLine GetNewSuperannuationDeductionBeforeTaxLine()
        {
            return _factory.GetNewSuperannuationDeductionBeforeTaxLine();
        }

        public ISAPIEmployeePaymentEventSuperannuationExpenseLine GetNewSuperannuationExpenseLine()
        {
            return _factory.GetNewSuperannuationExpenseLine();
        }

        public ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation()
        {
            return _factory.GetNewEmployeePaymentEventAllocation();
        }

        public ISAPIEmployeePaymentEventAllocation GetNewEmployeePaymentEventAllocation(decimal amount, AllocationType allocationType, IBankingDetails bankingDetails)
        {
            return _factory.GetNewEmployeePaymentEventAllocation(amount, allocationType, bankingDetails);
        }

        public ISAPIEmployeePaymentEventFinancialLineJobAllocation GetNewEmployeePaymentEventLineJobAllocation(
            int jobId, decimal amount)
        {
            // Allocations made through the public overload always start as not reimbursed; only
            // SetReimburseStatus supplies a true flag.
            return GetNewEmployeePaymentEventLineJobAllocation(jobId, amount, false);
        }

        private ISAPIEmployeePaymentEventFinancialLineJobAllocation GetNewEmployeePaymentEventLineJobAllocation(
            int jobId, decimal amount, bool isReimbursed)
        {
            return _factory.GetNewEmployeePaymentEventLineJobAllocation(jobId, amount, isReimbursed);
        }


        /// <summary>
        /// Either id may be null.
        /// </summary>
        public ISAPIPayRunTimeAllocationData GetNewPayRunTimeAllocationData(int? timesheetId, int? activitySlipId, decimal hoursPaid)
        {
            return _factory.GetNewPayRunTimeAllocationData(timesheetId, activitySlipId, hoursPaid);
        }


        public void UpdateDocumentActionPerformed(IUnitOfWork uow, IEnumerable<int> eventIds,
                                                  DocumentAction documentActionPerformed)
        {
            // We select the whole _x.DeliveryIntention and _x.DeliveryAction tuples 

            var query = from e in uow.GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                        where eventIds.Contains(e.RecordID)
                        select new { e.RecordID, e.DeliveryIntention, e.DeliveryAction };

            // ToList reads every matching row before any UpdateSet is issued; an empty eventIds
            // list yields no rows and so no updates.
            foreach (var idTuple in query.ToList())
            {
                // The helper derives the new pair from the action just performed and the event's
                // current intention and action; Item1 becomes the new intention and Item2 the new
                // action.
                var newDelivery = DocumentActionHelper.GetNextActionIntended(documentActionPerformed,
                                               (DocumentAction)idTuple.DeliveryIntention,
                                               (DocumentAction)idTuple.DeliveryAction);

                // Each event gets its own set-based update of both delivery columns, keyed by
                // RecordID.
                uow.UpdateSet<BusinessEvent, EmployeePaymentEvent>(_x => _x.RecordID == idTuple.RecordID,
                                                      new object[]
                                                      {
                                                          new ColumnAssignment<EmployeePaymentEvent, int>(_x => _x.DeliveryIntention, (int)newDelivery.Item1, uow.Connection),
                                                          new ColumnAssignment<EmployeePaymentEvent, int>(_x => _x.DeliveryAction, (int)newDelivery.Item2, uow.Connection)
                                                      });
            }
        }

        public bool HasReferenceToCategoryId(IUnitOfWork uow, int categoryId)
        {
            return (from e in uow.GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where e.CategoryId == categoryId
                    select e).Any();
        }

        /// <summary>
        /// Only month and year are compared, so any day in the same calendar month counts. Example:
        /// with a date in month 3, that card's events in month 3 of the same year are counted, and
        /// month 3 of the previous year is not.
        /// </summary>
        public int NumberOfRecordedPaysThisMonth(IUnitOfWork uow, DateTime date, int cardId)
        {
            return (from epe in uow.GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>()
                    where (epe.CardId == cardId) && (epe.DateOccurred.Month == date.Month) && (epe.DateOccurred.Year == date.Year)
                    select epe).Count();
        }

        /// <summary>
        /// Moves every reference from the secondary account to the primary one: event header
        /// AccountId, financial line AccountId, and ExpenseAccountId on superannuation expense and
        /// expense lines. Each is a separate set-based update; the secondary account record itself
        /// is untouched here.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            unitOfWork.UpdateSet<BusinessEvent, EmployeePaymentEvent>(
                _x => _x.AccountId == accountPair.SecondaryAccountId,
                new object[] { new ColumnAssignment<EmployeePaymentEvent, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection) });

            unitOfWork.UpdateSet<EmployeePaymentEventLineBase, EmployeePaymentEventFinancialLine>(
                _x => _x.AccountId == accountPair.SecondaryAccountId,
                new object[] { new ColumnAssignment<EmployeePaymentEventFinancialLine, int?>(_x => _x.AccountId, accountPair.PrimaryAccountId, unitOfWork.Connection) });

            unitOfWork.UpdateSet<EmployeePaymentEventLineBase, EmployeePaymentEventSuperannuationExpenseLine>(
                _x => _x.ExpenseAccountId == accountPair.SecondaryAccountId,
                new object[] { new ColumnAssignment<EmployeePaymentEventSuperannuationExpenseLine, int?>(_x => _x.ExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection) });

            unitOfWork.UpdateSet<EmployeePaymentEventLineBase, EmployeePaymentEventExpenseLine>(
                _x => _x.ExpenseAccountId == accountPair.SecondaryAccountId,
                new object[] { new ColumnAssignment<EmployeePaymentEventExpenseLine, int?>(_x => _x.ExpenseAccountId, accountPair.PrimaryAccountId, unitOfWork.Connection) });
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            // Delegates to the shared helper with the payment event type.
            StartNewFinancialYear.StartNewFinancialYearForEvents<EmployeePaymentEvent>(unitOfWork, startOfNewFinancialYear);
        }

        public IEnumerable<ISAPIEmployeePaymentEvent> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIEmployeePaymentEvent> query)
        {
            // The caller's query is applied to the full item set from the base repository.
            return query.DoQuery(GetAllItems(ds));
        }

        public void ReimburseExpenses(IUnitOfWork uow, int eventId, int lineId, int jobId)
        {
            SetReimburseStatus(uow, eventId, lineId, jobId, true);
        }

        public void UnReimburseExpenses(IUnitOfWork uow, int eventId, int lineId, int jobId)
        {
            SetReimburseStatus(uow, eventId, lineId, jobId, false);
        }

        /// <summary>
        /// Single throws when the event, the line or the job allocation is missing or matched more
        /// than once, so the allocation list is left unchanged in those cases.
        /// </summary>
        private void SetReimburseStatus(IUnitOfWork uow, int eventId, int lineId, int jobId, bool isReimbursed)
        {
            var transaction = uow.GetTable<BusinessEvent>().OfType<EmployeePaymentEvent>().Single(e => e.RecordID == eventId);
            var line = transaction.Lines.OfType<IEmployeePaymentEventFinancialLine>().Single(l => l.Id == lineId);

            var jobIdList = line.JobAllocationList.Select(i => i.JobId).ToList();
            // Amount.Value throws if an allocation has no amount, before the list is cleared.
            var jobAmtList = line.JobAllocationList.Select(i => i.Amount.Value).ToList();
            var jobIsReimbursedList = line.JobAllocationList.Select(i => i.IsReimbursed).ToList();

            var jobToReimburse = line.JobAllocationList.Single(l => l.JobId == jobId);
            // The position is recorded so the rebuilt list keeps the original order and only that
            // entry's flag changes.
            var jobIndex = line.JobAllocationList.IndexOf(jobToReimburse);
            // The three snapshots must be taken before this Clear, since the rebuild reads only
            // from them. Example: allocations for jobs 4, 9 and 12 with jobId 9 give index 1, and
            // three allocations are recreated with only the second one's flag replaced.
            line.JobAllocationList.Clear();
            for (var i = 0; i < jobIdList.Count; i++)
            {
                if (i == jobIndex)
                {
                    jobIsReimbursedList[i] = isReimbursed;
                }

                line.JobAllocationList.Add(
                    GetNewEmployeePaymentEventLineJobAllocation(jobIdList[i], jobAmtList[i], jobIsReimbursedList[i]));
            }

            // The rebuilt list is stored only through this Update of the whole event.
            Update(uow, transaction);
        }

        public void RemoveAssociatedPayEvent(IUnitOfWork uow, int eventId)
        {
            // At most one linked pay record is deleted, and the delete is only queued until the
            // unit of work submits.
            var payEvent = uow.GetTable<EmployeePayEvent>().FirstOrDefault(epe => epe.EmployeePaymentEventId == eventId);
            if (payEvent != null)
            {
                uow.GetTable<EmployeePayEvent>().DeleteOnSubmit(payEvent);
            }
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Clears the reversal link on every payment event that points to eventId, not on
            // eventId itself.
            uow.UpdateSet<BusinessEvent, EmployeePaymentEvent>(
               x => x.ReversalBusinessEventId == eventId,
               new object[] { new ColumnAssignment<EmployeePaymentEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection) });
        }

        public void RemoveTimeSheetEntryTransactionReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Unlike the reversal cleanup, this and the activity slip method clear a column on the
            // event eventId itself.
            uow.UpdateSet<BusinessEvent, EmployeePaymentEvent>(
               x => x.RecordID == eventId,
               new object[] { new ColumnAssignment<EmployeePaymentEvent, int?>(x => x.TimeSheetEntryTransactionId, null, uow.Connection) });
        }

        public void RemoveActivitySlipTransactionReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            uow.UpdateSet<BusinessEvent, EmployeePaymentEvent>(
               x => x.RecordID == eventId,
               new object[] { new ColumnAssignment<EmployeePaymentEvent, int?>(x => x.ActivitySlipTransactionId, null, uow.Connection) });
        }

        public void RemoveEmployeePaymentEventTimeAllocationForReversal(IUnitOfWork uow, int eventId)
        {
            IQueryable<EmployeePaymentEventTimeAllocation> recordsToDelete = uow.GetTable<EmployeePaymentEventTimeAllocation>().
                Where(x => x.EmployeePaymentEventId == eventId);
            // The delete is queued only when rows exist, and it is not carried out until the unit
            // of work submits.
            if (recordsToDelete.Any())
            {
                uow.GetTable<EmployeePaymentEventTimeAllocation>().DeleteAllOnSubmit(recordsToDelete);
            }
        }
    }
}
