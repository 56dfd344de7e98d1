using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Utilities.Caching;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Dapper;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class HuxleyDataContext
    {
        // Debt: MYOBAU-165831 Solution is to fix any dependencies on the Entity for Helper Purposes
        // this prevents it from being change tracked and SaveChanges barfing when it detects IsNonPersistent Entities being changed
        private static IEnumerable<EntityEntryMap> SoldItemPriceMatrixLinesWorkaround(IEnumerable<EntityEntryMap> entries)
        {
            // Only added price matrix lines are selected; modified or deleted ones are left for
            // normal handling.
            return entries.Where(entry => entry.EntityEntry.EntityState == EntityState.Added && entry.Entity is SoldItemPriceMatrixLine);
        }

        // Modern context is locking up when trying to submit the above types built TimeSheetEntry.
        // In this method, we check for any of the types that SubmitChanges doesn't support. If we find any, it's possible
        // it's from a SubmitChanges attempt built TimeSheetEntry, so we don't return any of the TimeSheetEntry records.
        // If there aren't any of the other types, there be no problem with returning TimeSheetEntry records.
        // The reason for this approach is to avoid making any changes on submit based on specific entity types
        private static IEnumerable<EntityEntryMap> TimeSheetEntryWorkaround(IEnumerable<EntityEntryMap> entries)
        {
            // Computed once over the whole entry set, before filtering, so the answer covers all
            // tracked entries and not only the added ones.
            var timeSheetHasUnsupportedTypes = entries.Where(entry => entry.Entity is EmployeePaymentEventTimeAllocation ||
                                                                 entry.Entity is EmployeePaymentTemplateTimeAllocation ||
                                                                 entry.Entity is TimeSheetEntryTransactionLine
                                                    ).Any();

            // Added TimesheetEntry records are returned only when no time allocation or timesheet
            // transaction line is among the tracked entries; a single such entry drops every
            // timesheet entry from the result.
            return entries.Where(entry => entry.EntityEntry.EntityState == EntityState.Added &&
                                          entry.Entity is TimesheetEntry &&
                                          !timeSheetHasUnsupportedTypes);
        }

        private void SubmitChangesWithRetry()
        {
            try
            {
                // The cache is cleared only after the retried save succeeds; a failed save leaves
                // it as it was.
                RetryDbAction.Execute(() => base.SaveChanges());
                ClearCache();
            }
            catch (SqlException e)
            {
                // The result of CreateDataException is thrown here, so a SqlException that
                // reaches this handler does not return normally from this method.
                throw HuxleyDataException.CreateDataException(e);
            }
            catch (DbUpdateConcurrencyException)
            {
                throw new HuxleyDataChangedConflictException();
            }
            catch (Exception e)
            {
                throw new HuxleyApplicationException(ExceptionCodes.UnhandledExceptionSessionClosed, e);
            }
        }

        private bool IsDataSessionWriteable()
        {
            // a context is writeable if it is not read-only AND the company is not checked out,
            // unless every pending operation is always writeable
            var isCheckedOut = IsCheckedOut();
            return !ReadOnly
                   && (!isCheckedOut || AllOperationsAreAlwaysWriteable());
        }

        /// <summary>
        /// Checked only when the company is checked out: every pending insert, update and delete
        /// must be of an always-writeable kind, so one ordinary change in the change set blocks the
        /// whole write. An empty change set counts as all writeable, because All returns true for
        /// an empty sequence.
        /// </summary>
        private bool AllOperationsAreAlwaysWriteable()
        {
            var changeSet = GetChangeSet();
            var allInsertsAreWriteable = changeSet.Inserts.All(AlwaysWriteableInsert);
            var allUpdatesAreWriteable = changeSet.Updates.All(AlwaysWriteableUpdate);
            var allDeletesAreWriteable = changeSet.Deletes.All(AlwaysWriteableDelete);
            return allInsertsAreWriteable && allUpdatesAreWriteable && allDeletesAreWriteable;
        }

        private static bool AlwaysWriteableInsert(object op)
        {
            return op is UserAudit || op is LoginSession;
        }

        private static bool AlwaysWriteableUpdate(object op)
        {
            // A Licence update passes only while its CheckedInOutReadOnly flag is still true in
            // memory, which lets the licence row itself change while the company is checked out.
            return op is Licence licence && licence.CheckedInOutReadOnly
                   || op is UserAudit
                   || op is LoginSession;
        }

        private static bool AlwaysWriteableDelete(object op)
        {
            return op is UserAudit || op is LoginSession;
        }

        private bool IsCheckedOut()
        {
            // SingleOrDefault throws if the Licence table holds more than one row, so this expects
            // at most one licence record. No row means the company is treated as not checked out.
            var license = ((IDataContext)this).GetTable<Licence>().SingleOrDefault();
            return license != null && license.CheckedInOutReadOnly;
        }

        private void ResetNegativeEntityIdsToZero()
        {
            // DEBT: MYOBAU-180858 See MYOBAU-142859 for more details of where this fix came
            // It was needed so that if the context is reused after the transaction is complete that the insert can be done again
            // It sets the ContextId of new entities it back to zero. A proper fix would be to remove the ContextId and use a different way
            // of tracking entity identity.
            foreach (var entityEntry in ChangeTracker.Entries().Where(a => a.State == EntityState.Added))
            {
                // Only negative (temporary) ids are reset, so entities still waiting to be
                // inserted can be added again if the context is reused; ids already assigned by
                // the database stay as they are.
                if (entityEntry.Entity is IEntityServices entityServices && entityServices.RealId < 0)
                {
                    entityServices.ResetEntityId();
                }
            }
        }

        private void ResetPositiveEntityIdsToZero()
        {
            // Firstly, Id's may be reset to their proper value on SaveChanges - which can occur via Rollback or Upfront
            // This ensures that an entity is still marked as "new" if the preceding context state was reverted.

            // Secondly, entities which weren't in Add state should be ignored.
            // This is due to a design behaviour where the EF ContextId is also serialised where portal gateways are being used
            // There is a possible edge-case here, however this would affect values which are automatically populated, 
            // for example the Card.SuperlocationCard. Therefore leaving this as-is, for the time being
            foreach (var entityEntry in ((IDbContextDependencies)this).StateManager.Entries.Where(q => q.EntityState == EntityState.Added))
            {
                // Reads the internal StateManager rather than ChangeTracker, so no change
                // detection runs first. Any non-new id on an added entity goes back to zero,
                // keeping the entity marked as new after a rollback.
                if (entityEntry.Entity is IEntityServices entityServices && !entityServices.RealId.IsNew())
                {
                    entityServices.ResetEntityId();
                }
            }
        }

        public void InsertIntoCache(IBusinessObject obj)
        {
            var key = new DapperCacheKey(obj);
            // TryAdd keeps the first object stored under a key and ignores later ones with the
            // same key.
            _dapperCache.TryAdd(key, obj);
        }

        public T GetFromCache<T>(int id, ulong changeCtr) where T : IBusinessObject
        {
            // The key includes the change counter, so a cached record is found only for the exact
            // version asked for; any other version misses and returns default.
            var key = new DapperCacheKey(typeof(T), id, changeCtr);

            _dapperCache.TryGetValue(key, out IBusinessObject iObj);

            // On a miss, iObj is null and the cast gives null or default.
            return (T)iObj;
        }

        IEFCoreDataSource<TEntity> IDataContext.GetTable<TEntity>(bool disableEagerLoadingConfiguration = false)
        {
            if (disableEagerLoadingConfiguration)
            {
                return new EFCorePersistentDataSource<TEntity>(this, Set<TEntity>(), this.GetService<ILoadInvoker>(), ReadOnly, null);
            }
            return new EFCorePersistentDataSource<TEntity>(this, Set<TEntity>(), this.GetService<ILoadInvoker>(), ReadOnly, _eagerLoadConfiguration);
        }

        IEFCoreTable IDataContext.GetTable(object o)
        {
            Type type = o.GetType();
            return ((IDataContext)this).GetTable(type);
        }

        IEFCoreTable IDataContext.GetTable(Type type)
        {
            // Search the inherited types to find one with a table attribute
            // Database table will be mapped to base
            var found = type;
            // Walks up the inheritance chain, because a derived entity is stored in its base
            // type's table. Reaching object without a TableAttribute throws. The type found is
            // used only for this check; the returned table does not depend on it.
            while (true)
            {
                if (found.GetCustomAttributes(typeof(TableAttribute), false).Any())
                {
                    break;
                }

                found = found.BaseType;

                if (found == null)
                {
                    throw new HuxleyApplicationException(ExceptionCodes.GeneratePersistentTableError, $"Unable to find table for {type}");
                }
            }
            return new PersistentTable(this, ReadOnly);
        }

        internal void SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
        }

        public override void Dispose()
        {
            // Set first so IsDisposed reports true during the rest of the teardown.
            _contextIsDisposed = true;

            // Handlers are removed before clearing caches and resetting ids, so this cleanup does
            // not raise tracking events back into this context.
            ChangeTracker.Tracked -= ChangeTracker_Tracked;
            ChangeTracker.Tracked -= EntityEntriesCache_Handler;
            ChangeTracker.StateChanged -= ChangeTracker_StateChanged;
            _entityEntriesCache.Clear();

            // This must run before the base dispose, while the change tracker can still list added
            // entries.
            ResetNegativeEntityIdsToZero();

            _entityInsertOrderMap.Clear();
            DisposeInnerContexts();
            base.Dispose();
            GC.SuppressFinalize(this); // We've already cleanup everything we need

            // A connection that was passed in or is shared stays open; only a connection this
            // context owns is closed and released.
            if (!_mustDisposeConnection ||
                _connection == null)
            {
                return;
            }

            _cxn?.RemoveCachedConnection();

            _connection.Close();
            // The connection string is blanked before Dispose, so the closed object keeps no
            // credentials.
            _connection.ConnectionString = string.Empty;
            _connection.Dispose();
            _connection = null;
        }

        public IEnumerable<TResult> ExecuteQuery<TResult>(string query, object parameters = null)
        {
            var result = Database.GetDbConnection().Query<TResult>(query, parameters);
            return result;
        }

        public IEnumerable<object> ExecuteQuery(
                                  string query,
                                  object parameters = null)
        {
            var result = Database.GetDbConnection().Query(query, parameters);
            return result;
        }

        public TResult ExecuteScalar<TResult>(string query, object parameters = null)
        {
            // Returns default(TResult) when the query gives no rows, for example 0 or null.
            return ExecuteQuery<TResult>(query, parameters).FirstOrDefault();
        }

        public int ParameterBlockSize
        {
            get;
            set;
        }

        public void ExecuteUpdate<TResult>(string[] setOperations, string filter, dynamic values)
        {
            // This is checked before the SQL is built, so a read-only or checked-out session fails
            // before anything runs.
            if (!IsDataSessionWriteable()) { throw new HuxleyApplicationException(ExceptionCodes.SessionIsNotWriteable); }
            setOperations = WithNewRowVersion<TResult>(setOperations);

            // Each entry gets ", " added after it and the last one is trimmed off: {"A=@a","B=@b"}
            // becomes "SET A=@a, B=@b". With an empty array the result is just "SET ", which ends
            // up with no assignments.
            var setClause = setOperations.Aggregate("SET ", (source, seed) => source + seed + ", ");

            // This length check only guards the Remove call. Because "SET " is always present,
            // this path is taken even when the array is empty.
            if (setClause.Length > 2)
            {
                setClause = setClause.Remove(setClause.Length - 2);
            }

            if (!string.IsNullOrEmpty(filter))
            {
                // An empty or null filter adds no WHERE clause, so every row of the table is
                // updated.
                filter = "WHERE " + filter;
            }

            var queryString =
                $@"UPDATE ""{typeof(TResult).Name}"" {setClause} {filter}";

            SqlMapper.Execute(Database.GetDbConnection(), queryString, values);
        }

        public void ExecuteInsert<TResult>(string[] insertFields, string insertOperation, dynamic values)
        {
            if (!IsDataSessionWriteable()) { throw new HuxleyApplicationException(ExceptionCodes.SessionIsNotWriteable); }

            // Same joining as the update: {"A","B"} becomes "A, B". An empty array gives "()".
            var insertClause = insertFields.Aggregate(string.Empty, (source, seed) => source + seed + ", ");

            if (insertClause.Length > 2)
            {
                insertClause = insertClause.Remove(insertClause.Length - 2);
            }

            var queryString =
               $@"INSERT INTO ""{typeof(TResult).Name}"" ({insertClause}) {insertOperation}";

            SqlMapper.Execute(Database.GetDbConnection(), queryString, values);
        }

        public IEnumerable<TResult> ExecuteDynamicQuery<TResult>(string query, params object[] parameters)
        {
            throw new NotImplementedException("Use ExecuteQuery instead");
        }

        [Conditional("DEBUG_SQL_QUERIES")]
        private static void LogQueryParameters(string query, object parameters)
        {
        }

        public bool CachingEnabled { get; set; }

        public void ClearCache()
        {
        }

        public bool IsDisposed => _contextIsDisposed;

        /// <summary>
        /// This only sets a flag; the change detection itself happens later, where the flag is
        /// read.
        /// </summary>
        void IForceDetectChanges.ForceDetectChanges()
        {
            _shouldForceDetectChanges = true;
        }

        public override string ToString()
        {
            return contextName;
        }

        void ITrackInsertOrdering.Add(object entity)
        {
            // The first Add fixes the entity's position; adding it again does not move it. The
            // sequence keeps growing and is not reused after Remove.
            if (!_entityInsertOrderMap.ContainsKey(entity))
            {
                _entityInsertOrderMap.Add(entity, _insertOrderSequence++);
            }
        }

        void ITrackInsertOrdering.Remove(object entity)
        {
            if (_entityInsertOrderMap.ContainsKey(entity))
            {
                _entityInsertOrderMap.Remove(entity);
            }
        }

        private int GetInsertSequence(object entity)
        {
            if (_entityInsertOrderMap.TryGetValue(entity, out int insertSequence))
            {
                return insertSequence;
            }
            // An untracked entity gets 0, the same value as the first entity given a sequence, so
            // the two cannot be told apart here.
            return 0;
        }

        partial void OnCreated()
        {
            ChangeTracker.Tracked += ChangeTracker_Tracked;
            ChangeTracker.Tracked += EntityEntriesCache_Handler;
            ChangeTracker.StateChanged += ChangeTracker_StateChanged;

            try
            {
                var connection = Database.GetDbConnection();
                if (connection != null)
                {
                    // Never close connection from client side, they are dealt with at wrapper
                    // Otherwise it may cause connection issues when sharing connection between multiple contexts
                    if (_cxn != null)
                    {
                        _cxn.OpenDbConnection(connection);
                    }
                    else if (connection.State == ConnectionState.Closed)
                    {
                        RetryDbAction.Execute(connection.Open);
                    }
                }
            }
            catch (Exception)
            {
                // Cancel new context being created if there was a database error, and rethrow exception
                try
                {
                    // For an Azure wrapper connection the context is not disposed. The original
                    // exception is still rethrown by the outer catch on this path.
                    if (_cxn != null && _cxn.IsSqlAzureConnection)
                    {
                        // AzureWrapperConnection doesn't support the AttachContext to a warapper. 
                        // If we Dispose we will shutdown the context. therefore we don't dipose and close the session
                        throw;
                    }
                    Dispose();
                    // AfterDisposed runs only after Dispose succeeds; if either one throws, the
                    // inner catch hides it and the original exception is rethrown.
                    AfterDisposed?.Invoke();
                }
                catch
                {
                    // Nothing to do here
                }
                // "throw" without an argument rethrows the original exception with its stack trace
                // intact.
                throw;
            }
        }

        private DbSet<Account> Account { get; set; }
        private DbSet<AccountBalance> AccountBalance { get; set; }
        private DbSet<AccountBalanceForeign> AccountBalanceForeign { get; set; }
        private DbSet<AccountBankDetail> AccountBankDetail { get; set; }
        private DbSet<AccountBudget> AccountBudget { get; set; }
        private DbSet<AccountRegister> AccountRegister { get; set; }
        private DbSet<AccountingProperties> AccountingProperties { get; set; }
        private DbSet<Activity> Activity { get; set; }
        private DbSet<ActivitySlip> ActivitySlip { get; set; }
        private DbSet<ActivitySlipTransaction> ActivitySlipTransaction { get; set; }
        private DbSet<ActivitySlipTransactionLine> ActivitySlipTransactionLine { get; set; }
        private DbSet<ActivityTransaction> ActivityTransaction { get; set; }
        private DbSet<ActivityTransactionLine> ActivityTransactionLine { get; set; }
        private DbSet<Address> Address { get; set; }
        private DbSet<AuditHistory> AuditHistory { get; set; }
        private DbSet<Bank> Bank { get; set; }
        private DbSet<BankFeedAccount> BankFeedAccount { get; set; }
        private DbSet<BankFeedCategorySuggestionDismissal> BankFeedCategorySuggestionDismissal { get; set; }
        private DbSet<BankFeedEvent> BankFeedEvent { get; set; }
        private DbSet<BankFeedImportInformation> BankFeedImportInformation { get; set; }
        private DbSet<BankFeedJournalLine> BankFeedJournalLine { get; set; }
        private DbSet<BankFeedRecordSuggestionDismissal> BankFeedRecordSuggestionDismissal { get; set; }
        private DbSet<BankFeedRule> BankFeedRule { get; set; }
        private DbSet<BankFeedRuleAccount> BankFeedRuleAccount { get; set; }
        private DbSet<BankFeedRuleAllocation> BankFeedRuleAllocation { get; set; }
        private DbSet<BankFeedRuleCondition> BankFeedRuleCondition { get; set; }
        private DbSet<BankFeedTransaction> BankFeedTransaction { get; set; }
        private DbSet<BankingDetails> BankingDetails { get; set; }
        private DbSet<BaslinkOptions> BaslinkOptions { get; set; }
        private DbSet<BusinessCalendar> BusinessCalendar { get; set; }
        private DbSet<BusinessEvent> BusinessEvent { get; set; }
        private DbSet<BusinessEventLifeTimeEvent> BusinessEventLifeTimeEvent { get; set; }
        private DbSet<BusinessEventLine> BusinessEventLine { get; set; }
        private DbSet<BusinessEventLineTemplate> BusinessEventLineTemplate { get; set; }
        private DbSet<BusinessEventTemplate> BusinessEventTemplate { get; set; }
        private DbSet<CalendarDay> CalendarDay { get; set; }
        private DbSet<CalendarEvent> CalendarEvent { get; set; }
        private DbSet<Card> Card { get; set; }
        private DbSet<CardAddress> CardAddress { get; set; }
        private DbSet<CardBalanceAndHistory> CardBalanceAndHistory { get; set; }
        private DbSet<CardBalanceForeign> CardBalanceForeign { get; set; }
        private DbSet<CardCustomFieldValue> CardCustomFieldValue { get; set; }
        private DbSet<CardCustomListValue> CardCustomListValue { get; set; }
        private DbSet<CardImage> CardImage { get; set; }
        private DbSet<CardRegister> CardRegister { get; set; }
        private DbSet<CardTagMapping> CardTagMapping { get; set; }
        private DbSet<Category> Category { get; set; }
        private DbSet<CategoryBalance> CategoryBalance { get; set; }
        private DbSet<CategoryCache> CategoryCache { get; set; }
        private DbSet<CategoryRegister> CategoryRegister { get; set; }
        private DbSet<ChangeNotification> ChangeNotification { get; set; }
        private DbSet<Comment> Comment { get; set; }
        private DbSet<CompanyDefaultAccount> CompanyDefaultAccount { get; set; }
        private DbSet<CompanyDefaultForm> CompanyDefaultForm { get; set; }
        private DbSet<CompanyImages> CompanyImages { get; set; }
        private DbSet<CompanyInfo> CompanyInfo { get; set; }
        private DbSet<CompanyPreferences> CompanyPreferences { get; set; }
        private DbSet<CompanyProperty> CompanyProperty { get; set; }
        private DbSet<CompanySendEmailProfile> CompanySendEmailProfile { get; set; }
        private DbSet<CompanySettings> CompanySettings { get; set; }
        private DbSet<ConsolidatedTaxCode> ConsolidatedTaxCode { get; set; }
        private DbSet<ContactLog> ContactLog { get; set; }
        private DbSet<Currency> Currency { get; set; }
        private DbSet<CustomField> CustomField { get; set; }
        private DbSet<CustomForm> CustomForm { get; set; }
        private DbSet<CustomList> CustomList { get; set; }
        private DbSet<CustomListValue> CustomListValue { get; set; }
        private DbSet<CustomReport> CustomReport { get; set; }
        private DbSet<CustomerSellingDetails> CustomerSellingDetails { get; set; }
        private DbSet<DataValidation> DataValidation { get; set; }
        private DbSet<DbVersionInfo> DbVersionInfo { get; set; }
        private DbSet<DraftEntity> DraftEntity { get; set; }
        private DbSet<DraftEntityLine> DraftEntityLine { get; set; }
        private DbSet<DraftEntityProperty> DraftEntityProperty { get; set; }
        private DbSet<EInvoiceEvent> EInvoiceEvent { get; set; }
        private DbSet<ElectronicReportingSpecification> ElectronicReportingSpecification { get; set; }
        private DbSet<ElectronicReportingSpecificationDataTemplate> ElectronicReportingSpecificationDataTemplate { get; set; }
        private DbSet<EmployeePayAllocation> EmployeePayAllocation { get; set; }
        private DbSet<EmployeePayEvent> EmployeePayEvent { get; set; }
        private DbSet<EmployeePaymentEventAllocation> EmployeePaymentEventAllocation { get; set; }
        private DbSet<EmployeePaymentEventFinancialLineJobAllocation> EmployeePaymentEventFinancialLineJobAllocation { get; set; }
        /// <summary>
        /// The property is named EmployeePaymentEventLine but its set type is the base class
        /// EmployeePaymentEventLineBase, so derived line types are stored through this one set.
        /// </summary>
        private DbSet<EmployeePaymentEventLineBase> EmployeePaymentEventLine { get; set; }
    }
}
