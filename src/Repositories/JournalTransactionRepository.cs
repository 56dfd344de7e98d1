/*
 * Reads and updates journal transactions and their journal lines: totals, reconciliation dates,
 * cleared flags and account merges. Nearly every method casts the unit of work to IDataContext and
 * runs LINQ against the JournalTransaction or JournalLine table from GetTable(false), so the
 * caller must pass an IDataContext. Some methods return deferred queries that run only when
 * enumerated; others materialize with ToList. Writes go through UpdateSet with a ColumnAssignment,
 * changing matching rows in one set-based update without loading entities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using static VALNEVIK.Huxley.DataAccessLayer.Data.BulkOperations;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using System.Data;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class JournalTransactionRepository : Repository<ISAPIJournalTransaction>, IJournalTransactionRepository, ICombineAccounts
    {
        public JournalTransactionRepository(IProductProfile profile)
            : base(profile)
        {
        }

        public IJournalLine GetNewLine()
        {
            // The base factory is cast directly, so a profile whose factory is not an
            // IJournalTransactionFactory throws InvalidCastException here.
            return ((IJournalTransactionFactory)GetFactory()).GetNewLine();
        }

        public IEnumerable<ISAPIJournalTransaction> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIJournalTransaction> query)
        {
            var manager = GetManager(ds);
            // Whatever GetAllItems returns is wrapped with AsQueryable, and the executable query
            // filters that sequence.
            return query.DoQuery(manager.GetAllItems().AsQueryable());
        }

        public int GetJournalTransactionByJobIdCount(IUnitOfWork uow, int jobId)
        {
            // Each matching line is counted, not each distinct transaction, so one transaction
            // with two lines on the job adds 2.
            return ((IDataContext) uow).GetTable <JournalLine>(false)
                .Where(e => e.JobId == jobId)
                .Select(l => l.JournalTransaction)
                .Count();
        }

        public bool HasReferenceToJob(IUnitOfWork uow, int jobId)
        {
            return ((IDataContext) uow).GetTable<JournalLine>(false)
                .Any(e => e.JobId == jobId);
        }

        public TimeSpan GetJournalTransactionsPeriod(IUnitOfWork uow)
        {
            // This deferred query is not run here; each FirstOrDefault below runs it separately,
            // once ascending for the minimum and once descending for the maximum.
            var datePostWithValue = ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(x => x.DatePosted != null)
                .Select(x => x.DatePosted);

            var minDate = datePostWithValue.OrderBy(x => x)
                .FirstOrDefault();

            var maxData = datePostWithValue.OrderByDescending(x => x)
                .FirstOrDefault();

            // Posted dates ten days apart give a ten-day span. With no posted transactions both
            // ends are null and the result is zero.
            return (maxData.HasValue && minDate.HasValue)
                ? maxData.Value - minDate.Value
                : TimeSpan.Zero;
        }

        public IEnumerable<ISAPIJournalTransaction> GetJournalTransactionByJobId(IUnitOfWork uow, int jobId)
        {
            // The query is returned unexecuted, so it runs on enumeration and needs the unit of
            // work to still be open then.
            return ((IDataContext) uow).GetTable<JournalLine>(false)
                .Where(e => e.JobId == jobId)
                .Select(l => l.JournalTransaction);
        }

        public IEnumerable<ISAPIJournalTransaction> GetAllActiveTransactions(IUnitOfWork uow)
        {
            // Status is stored as an int, so the enum is cast for the comparison.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(jt => jt.Status == (int) TransactionStatus.Active);
        }

        public IEnumerable<ISAPIJournalTransaction> GetJournalTransactionByBusinessEventId(IUnitOfWork uow,
            int businessEventId)
        {
              // Unlike the by-job lookup, this is materialized at once and keeps only active
              // transactions.
              return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(s => s.BusinessEventId == businessEventId && s.Status == (int) TransactionStatus.Active)
                   .ToList();
        }

        public IEnumerable<ISAPIJournalTransaction> GetJournalTransactionsByBusinessEventIds(IUnitOfWork uow,
            int[] eventIds)
        {
            // BusinessEventId is nullable, so nulls are excluded before the cast. An empty array
            // yields an empty list.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(s => s.BusinessEventId != null && eventIds.Contains((int) s.BusinessEventId) 
                                                         && s.Status == (int) TransactionStatus.Active)
                .ToList();
        }

        public bool HasJournalTransactionsBeforeDate(IUnitOfWork uow, int businessEventId, DateTime date)
        {
            // The bound is the start of the given day, so transactions occurring on that day do
            // not count. Status is not filtered here.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Any(s => s.BusinessEventId == businessEventId &&
                          s.DateOccurred < date.StartOfDay());
        }

        public IEnumerable<IJournalTransaction> GetItemsById(IUnitOfWork uow, IEnumerable<int> ids)
        {
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(j => ids.Contains(j.RecordID))
                .ToList();
        }

        public DateTime? GetPreviousReconciledDate(IUnitOfWork uow, int accountId, DateTime currentReconciledDate)
        {
            // Max over a nullable column gives null when the account has no line reconciled before
            // the current date.
            return ((IDataContext) uow).GetTable<JournalLine>(false)
                .Where(jl => jl.AccountRecordId == accountId && jl.ReconciledDate < currentReconciledDate)
                .Max(t => t.ReconciledDate);
        }

        /// <summary>
        /// Every line of the account stamped with exactly this reconciliation date gets its date
        /// cleared in one update, undoing that reconciliation. GetPreviousReconciledDate then finds
        /// the earlier one.
        /// </summary>
        public void ResetReconciliationDate(IUnitOfWork uow, int accountId, DateTime currentReconciledDate)
        {
            ((IDataContext) uow).UpdateSet<JournalLine, JournalLine>(x => x.AccountRecordId == accountId && x.ReconciledDate == currentReconciledDate,
                new ColumnAssignment<JournalLine, DateTime?>(x => x.ReconciledDate, null, ((IDataContext) uow).Connection));
        }

        public DateTime? GetOldestTransactionDate(IUnitOfWork uow)
        {
            // Here the oldest transaction is the one with the lowest RecordID, not the earliest
            // date. Its DatePosted may still be null.
            var transaction = ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .OrderBy(x => x.RecordID)
                .FirstOrDefault();
            return transaction?.DatePosted;
        }

        public bool HasJournalTransactionsReferenceAccountId(IUnitOfWork uow, IExecutableQuery<ISAPIJournalTransaction> query)
        {
            var stuff = ((IDataContext) uow).GetTable<JournalTransaction>(false);

            // All filtering, including any account condition, comes from the supplied query, which
            // only checks for a match.
            return query.DoQueryAny(stuff);
        }

        public IEnumerable<ISAPIJournalTransaction> GetAllJournalTransactionByBusinessEventId(IUnitOfWork uow, int businessEventId)
        {
            // Unlike GetJournalTransactionByBusinessEventId, this keeps every status and returns a
            // deferred query.
            return ((IDataContext)uow).GetTable<JournalTransaction>(false)
                .Where(s => s.BusinessEventId == businessEventId);
        }

        public decimal GetAccountTransactionTotal(IUnitOfWork uow, int accountId, DateTime dateFrom, DateTime dateTo)
        {
            // Both date bounds are inclusive and apply to the parent transaction's DateOccurred.
            var query = ((IDataContext) uow).GetTable<JournalLine>(false)
                .Where(l => l.AccountRecordId == accountId &&
                            l.JournalTransaction.DateOccurred >= dateFrom &&
                            l.JournalTransaction.DateOccurred <= dateTo);

            // Credits are negated, and the cast to decimal? makes Sum return null on no rows
            // instead of throwing. A debit of 100 and a credit of 30 give 70.
            var result = query.Sum(l => (decimal?)(l.IsCredit ? l.Amount * -1 : l.Amount));
           
            return result ?? 0;
        }

        public decimal GetUnReconciledTotal(IUnitOfWork uow, int accountId)
        {
            // Lines of the account that no reconciliation has taken up yet, debits positive and
            // credits negative as in GetAccountTransactionTotal.
            var result = ((IDataContext) uow).GetTable<JournalLine>(false)
                .Where(l => l.AccountRecordId == accountId && l.ReconciledDate == null)
                .Sum(l => (decimal?)(l.IsCredit ? l.Amount * -1 : l.Amount));

            return result ?? 0;
        }

        public IEnumerable<ISAPIJournalTransaction> GetJournalTransactionsByCardId(IUnitOfWork uow, int cardId)
        {
            // Only transfer events (spend and receive money) carry a card, as in the query's
            // CardCriterion.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(jt => jt.BusinessEvent is BaseTransferEvent && ((BaseTransferEvent)jt.BusinessEvent).CardId == cardId)
                .ToList();
        }

        public bool
            JournalTransactionHasReconciledLineItemByBusinessEventId(IUnitOfWork uow, int accountingEventId)
        {
            // RecordID is cast to int? so its key type matches the nullable foreign key on the
            // line.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Join(((IDataContext) uow).GetTable<JournalLine>(false), jt => (int?)jt.RecordID,
                    jtl => jtl.JournalTransactionRecordId, (jt, jtl) => new {jt, jtl})
                .Where(pair => pair.jt.BusinessEventId == accountingEventId)
                .Select(pair => pair.jtl.ReconciledDate)
                .Any(rd => rd.HasValue);
        }

        public void UpdateJournalLinesClearStatus(IUnitOfWork uow, int[] journalLineIds, bool isCleared)
        {
            // An empty id array returns before any update is issued.
            if (!journalLineIds.Any())
            {
                return;
            }
            // Ids are sent in blocks sized by the context's ParameterBlockSize, with one UpdateSet
            // per block.
            foreach (var set in journalLineIds.Split(((IDataContext)uow).ParameterBlockSize))
            {
                // IncludeItems limits the update to lines whose RecordID is in this block. The
                // null predicate adds no other filter.
                var eSets = new ItemSetSpecifier<JournalLine, int>()
                    {
                        IncludeItems = true,
                        PropertySelector = e => e.RecordID,
                        Values = set
                    };

                ((IDataContext) uow).UpdateSet<JournalLine, JournalLine, int>(null, eSets,
                    new ColumnAssignment<JournalLine, bool>(l => l.Cleared, isCleared, ((IDataContext) uow).Connection));
            }
        }

        public int GetLastItemId(IUnitOfWork uow)
        {
            // The row with the highest RecordID is chosen, but its Id is returned. An empty table
            // gives 0.
            var transaction = ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .OrderByDescending(jt => jt.RecordID)
                .FirstOrDefault();

            if (transaction != null)
            {
                return transaction.Id;
            }

            return 0;
        }

        public byte[] GetItemRowRowHash(IUnitOfWork uow, int recordId)
        {
            // RowIntegrity is copied to an array. The result is null when no transaction has this
            // RecordID.
            return ((IDataContext) uow).GetTable<JournalTransaction>(false)
                .Where(jt => jt.RecordID == recordId)
                .Select(jt => jt.RowIntegrity.ToArray())
                .FirstOrDefault();
        }

        /// <summary>
        /// Every line on the secondary account is repointed to the primary account in one update,
        /// leaving the secondary account with no journal lines.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            ((IDataContext)unitOfWork).UpdateSet<JournalLine, JournalLine>(x => x.AccountRecordId == accountPair.SecondaryAccountId,
                new ColumnAssignment<JournalLine, int?>(x => x.AccountRecordId, accountPair.PrimaryAccountId, ((IDataContext)unitOfWork).Connection));
        }
    }
}
