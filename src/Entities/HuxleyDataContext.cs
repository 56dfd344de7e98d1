/*
 * Wraps an Entity Framework Core context that owns a list of inner contexts built from the same
 * options, and merges their deletions and modifications into itself before saving. Change-tracker
 * event handlers keep a per-entity entry cache, inject lazy services into each tracked entity, and
 * turn Added entities that already carry an id into Unchanged ones. SubmitChanges refuses
 * read-only sessions, merges the inner contexts, resets ids, and then saves in one of two ways.
 * Either it makes one retried save, or it runs an insert-order pass that saves the entities picked
 * by the workaround deciders one at a time, after the rest. Change detection runs only when the
 * force flag is set, and each check clears the flag.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Compare;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using VALNEVIK.Huxley.VersionIndependent.Utilities.SQL;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class HuxleyDataContext : DbContext, IUnitOfWork, IDataContext, ISubmittableContext, IDataSession, IDisposable,
        ICacheableContext, ICacheableBusinessObjectContext, IDynamicQueryContext, IInnerDbContext, IContextDisposedState,
        IEntityEntryState, IForceDetectChanges, ITrackInsertOrdering
    {
        private bool _contextIsDisposed;
        /// <summary>
        /// Counter used only to number inner context names; it only grows, so names stay distinct
        /// even after the inner contexts are disposed and cleared.
        /// </summary>
        private int innerContextCount;
        private int _insertOrderSequence;
        /// <summary>
        /// When true, Added entries that already carry an id stay Added instead of being switched
        /// to Unchanged when they are tracked.
        /// </summary>
        private bool _suspendForceAddedToUnchanged;

        // ReSharper disable once InconsistentNaming
        private System.Data.IDbConnection _connection;

        public DbConnection Connection
        {
            // Returns the connection EF Core itself holds, not the connection passed to the
            // constructor.
            get { return this.Database.GetDbConnection(); }
        }

        #region ITrackingDataContext Members

        /// <summary>
        /// Checks the primary context and each inner context's cache; true if any of them holds a
        /// non-Detached entry for this exact entity object.
        /// </summary>
        public bool IsTrackedInCache(object entity)
        {
            var innerDbContexts = new List<HuxleyDataContext> { this };
            innerDbContexts.AddRange(_innerDbContexts);

            return innerDbContexts.Any(c => c._entityEntriesCache.ContainsKey(entity) && c._entityEntriesCache[entity].State != EntityState.Detached);
        }

        /// <summary>
        /// Each context runs change detection only if its own force flag is set; Union drops
        /// duplicate entries before the change set is built.
        /// </summary>
        public ChangeSet GetChangeSet()
        {
            var entries = EntriesWithDetectChangesIfNecessary();
            foreach (var innerDbContext in _innerDbContexts)
            {
                entries = entries.Union(innerDbContext.EntriesWithDetectChangesIfNecessary());
            }
            return new ChangeSet(entries);
        }

        #endregion

        #region IInnerDbContext Members

        public IEnumerable<DbContext> InnerDbContexts
        {
            get { return _innerDbContexts; }
        }

        /// <summary>
        /// The inner context is registered in the list, so SubmitChanges merges its changes and
        /// DisposeInnerContexts disposes it. Names count from 1 in creation order: the second call
        /// yields "Inner Context 2".
        /// </summary>
        public DbContext NewInnerDbContext()
        {
            innerContextCount++;
            var innerDbContext = new HuxleyDataContext(_dbContextOptions)
            {
                contextName = $"Inner Context {innerContextCount}"
            };
            _innerDbContexts.Add(innerDbContext);
            return innerDbContext;
        }

        #endregion // IInnerDbContext Members

        #region IEntityEntryState Members

        /// <summary>
        /// Matches by RealId and table base type rather than by reference, so it can find the
        /// primary's own instance for an entity loaded in an inner context; returns null when
        /// nothing matches.
        /// </summary>
        public EntityEntry GetEntityEntryByTypeAndId(object entity)
        {
            var entries = InternalEntriesWithDetectChangesIfNecessary();

            var entry = this.GetEntry(entries, entity);
            return entry?.ToEntityEntry();
        }

        #endregion // IEntityEntryState Members

        #region ISuspendForceAddedToUnchanged Members

        public void SuspendForceAddedToUnchanged(bool value)
        {
            _suspendForceAddedToUnchanged = value;
        }

        #endregion

        private IEnumerable<EntityEntry> EntriesWithDetectChangesIfNecessary()
        {
            return InternalEntriesWithDetectChangesIfNecessary().Select(x => x.ToEntityEntry());
        }


        /// <summary>
        /// Reads EF Core's internal state manager entries after an optional change scan; without
        /// the forced flag, states are as of the last detection.
        /// </summary>
        private IEnumerable<Microsoft.EntityFrameworkCore.ChangeTracking.Internal.InternalEntityEntry> InternalEntriesWithDetectChangesIfNecessary()
        {
            DetectChangesIfNecessary();
            return this.GetDependencies().StateManager.Entries;
        }

        /// <summary>
        /// The flag is consumed by the scan, so repeated calls scan at most once until the flag is
        /// set again; the return value tells whether a scan ran.
        /// </summary>
        public bool DetectChangesIfNecessary()
        {
            if (_shouldForceDetectChanges)
            {
                this.ChangeTracker.DetectChanges();
                _shouldForceDetectChanges = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear scan that returns the first entry with the same RealId, a set key, and a type
        /// assignable to the entity's table-mapped base. Example: for an entity of type B deriving
        /// from A marked [Table], a tracked A or any other subclass of A with the same RealId
        /// matches. Both objects must implement IEntityServices or the cast throws.
        /// </summary>
        private Microsoft.EntityFrameworkCore.ChangeTracking.Internal.InternalEntityEntry GetEntry(IEnumerable<Microsoft.EntityFrameworkCore.ChangeTracking.Internal.InternalEntityEntry> entries, object entity)
        {
            var tphBase = GetTphBase(entity);

            foreach (var entry in entries)
            {
                var trackingEntity = entry.Entity;

                if (((IEntityServices)trackingEntity).RealId == ((IEntityServices)entity).RealId
                    && entry.IsKeySet.IsSet
                    && tphBase.IsAssignableFrom(trackingEntity.GetType())
                    )
                    return entry;
            }

            return null;
        }

        /// <summary>
        /// Walks from the entity's own type up the inheritance chain to the first type that
        /// declares TableAttribute directly (inherited attributes are ignored), throwing if it
        /// reaches the top without one.
        /// </summary>
        private static Type GetTphBase(object entity)
        {
            var type = entity.GetType();

            var baseType = type;

            while (!baseType.GetCustomAttributes(typeof(TableAttribute), false).Any())
            {
                baseType = baseType.BaseType;
                if (baseType == null)
                    throw new InvalidOperationException($"Unable to find table for '{type}'.");
            }

            return baseType;
        }

        #region Constructors
        partial void OnCreated();

        /// <summary>
        /// When the constructor receives no retry action, RetryDbAction lazily builds a default
        /// with these values: 3 attempts, 10,000 ms apart.
        /// </summary>
        private const int DefaultDatabaseOpenRetryCount = 3;
        private const int DefaultDatabaseOpenRetryIntervalMilliseconds = 10000; // 10 seconds.

        private IRetryAction _retryDbAction;
        private readonly ISAPIConnection _cxn;
        private readonly bool _mustDisposeConnection;
        private readonly DbContextOptions _dbContextOptions;
        internal static System.Action AfterDisposed;
        private readonly EagerLoadConfiguration _eagerLoadConfiguration;
        /// <summary>
        /// Set elsewhere to request a full DetectChanges; cleared by DetectChangesIfNecessary after
        /// the scan.
        /// </summary>
        private bool _shouldForceDetectChanges;

        private IRetryAction RetryDbAction => _retryDbAction ?? (_retryDbAction = new RetryDbAction(DefaultDatabaseOpenRetryCount,
            DefaultDatabaseOpenRetryIntervalMilliseconds));

        /// <summary>
        /// The options-only constructor runs first, so the null check on eagerLoadConfiguration
        /// happens after it. A null retryDbAction is allowed and falls back to the lazy default.
        /// OnCreated is called last, so the hook sees every field assigned.
        /// </summary>
        public HuxleyDataContext(ISAPIConnection cxn, DbConnection connection, bool mustDisposeConnection, DbContextOptions dbContextOptions,
            IRetryAction retryDbAction, EagerLoadConfiguration eagerLoadConfiguration)
            : this(dbContextOptions)
        {
            if (eagerLoadConfiguration == null)
                throw new HuxleyApplicationException(ExceptionCodes.ArgumentNull, "eagerLoadConfiguration");

            contextName = "Primary Context";
            _cxn = cxn;
            _connection = connection;
            _mustDisposeConnection = mustDisposeConnection;
            _dbContextOptions = dbContextOptions;
            _retryDbAction = retryDbAction;
            _eagerLoadConfiguration = eagerLoadConfiguration;

            ParameterBlockSize = 200;
            OnCreated();
        }

        /// <summary>
        /// On detach, the injected services are cleared and the cache entry is dropped, so
        /// IsTrackedInCache stops reporting the entity.
        /// </summary>
        private void ChangeTracker_StateChanged(object sender, EntityStateChangedEventArgs e)
        {
            // Remove from the cache if tracking has been stopped on this entity.
            if (e.NewState == EntityState.Detached)
            {
                var entity = e.Entry.Entity;
                ((IEntityServices)entity).ClearServices();
                _entityEntriesCache.Remove(entity);
            }
        }

        /// <summary>
        /// The indexer overwrites any earlier entry, so re-tracking the same entity object replaces
        /// its cached entry.
        /// </summary>
        private void EntityEntriesCache_Handler(object sender, EntityTrackedEventArgs e)
        {
            var entry = e.Entry;
            var entity = entry.Entity;
            _entityEntriesCache[entity] = entry;
        }

        /// <summary>
        /// Services are injected before the tracked notification so OnTrackedByContext can already
        /// use them; the Added-to-Unchanged check runs last.
        /// </summary>
        private void ChangeTracker_Tracked(object sender, EntityTrackedEventArgs e)
        {
            var entry = e.Entry;
            var entity = entry.Entity;

            InjectEntityServices(entity);
            (entity as VALNEVIK.Huxley.API.Entities.IEntityTrackedNotification)?.OnTrackedByContext();
            ForceAddedEntitiesBackToUnchangedIfNecessary(entry, entity);
        }

        /// <summary>
        /// The delegates resolve the lazy loader, the load invoker and this context only when
        /// called. Collection navigation properties holding an INotifyingHashSet get the same
        /// services; null values and other collection types are skipped.
        /// </summary>
        private void InjectEntityServices(object entity)
        {
            var entityServices = (IEntityServices)entity;
            entityServices.SetServices(
                () => this.GetService<ILazyLoader>(),
                () => this.GetService<ILoadInvoker>(),
                () => this
                );

            var navigationProperties = EFGraphWalker.GetNavigationProperties(entity.GetType());
            foreach (var navProperty in navigationProperties)
            {
                if (navProperty.IsCollectionNavigationProperty)
                    (navProperty.GetValue(entity) as INotifyingHashSet)?.InjectEntityServices(entityServices);
            }
        }

        /// <summary>
        /// Every Added entity has its OnLoaded suppressed. It is also moved to Unchanged when its
        /// RealId is positive and suspension is off, so it is treated as an existing row. Example:
        /// RealId 42 becomes Unchanged, while RealId 0 stays Added.
        /// </summary>
        private void ForceAddedEntitiesBackToUnchangedIfNecessary(EntityEntry entry, object entity)
        {
            if (entry.State == EntityState.Added)
            {
                (entity as ILoadExecutor)?.SuppressOnLoaded();

                if (IsIdSet(entry) && !_suspendForceAddedToUnchanged)
                    entry.State = EntityState.Unchanged;
            }
        }

        /// <summary>
        /// Zero and negative RealId values both count as not set.
        /// </summary>
        public static bool IsIdSet(EntityEntry entry)
        {
            return ((IEntityServices)entry.Entity).RealId > 0;
        }
        #endregion


        public static bool EnableChangeSetDebug { get; set; }

        public bool ReadOnly { get; private set; }

        public bool IsCloseAYearPairollFlow { get; set; }

        /// <summary>
        /// Read-only sessions are rejected before BulkOperations runs; the returned count comes
        /// straight from BulkOperations.
        /// </summary>
        public int UpdateSet<TTable, TObject>(Expression<Func<TObject, bool>> filter, params object[] assignments)
        {
            if (!IsDataSessionWriteable())
                throw new HuxleyApplicationException(ExceptionCodes.DataSessionReadOnly);

            return BulkOperations.UpdateSet<TTable, TObject>(this, filter, assignments);
        }

        public int UpdateSet<TTable, TObject, TValue>(Expression<Func<TObject, bool>> filter = null,
            BulkOperations.ItemSetSpecifier<TObject, TValue> items = null, params object[] assignments)
        {
            if (!IsDataSessionWriteable())
                throw new HuxleyApplicationException(ExceptionCodes.DataSessionReadOnly);

            return BulkOperations.UpdateSet<TTable, TObject, TValue>(this, filter, items, assignments);
        }

        /// <summary>
        /// The entries are copied to a list first because Reload changes their states during the
        /// loop. A reloaded row that still exists comes back Unchanged, so it is marked Deleted
        /// again. An entry whose row is gone is left as Reload leaves it.
        /// </summary>
        public void ReloadDeletedEntities()
        {
            foreach (var entry in EntriesWithDetectChangesIfNecessary().Where(q => q.State == EntityState.Deleted).ToList())
            {
                entry.Reload();

                if (entry.State == EntityState.Unchanged)
                    entry.State = EntityState.Deleted;
            }
        }

        /// <summary>
        /// Inner entries are snapshotted before the primary's change scan. Deletions are merged
        /// before modifications, and Added entries in inner contexts are not merged here. At the
        /// end, each inner context accepts its changes so the same changes are not merged again on
        /// a later submit.
        /// </summary>
        private void ApplyInnerDbContextChanges()
        {
            if (!_innerDbContexts.Any())
                return;

            var entityEntries = _innerDbContexts.SelectMany(s => s.EntriesWithDetectChangesIfNecessary()).ToList();

            DetectChangesIfNecessary();

            foreach (var entry in entityEntries.Where(w => w.State == EntityState.Deleted))
            {
                // An entity with no primary match is attached to the primary context by the Entry
                // call and marked Deleted there.
                var primaryEntry = GetEntityEntryByTypeAndId(entry.Entity);

                if (primaryEntry != null)
                {
                    primaryEntry.State = EntityState.Deleted;
                }
                else
                {
                    var newEntry = this.Entry(entry.Entity);
                    newEntry.State = EntityState.Deleted;
                }
            }

            foreach (var entry in entityEntries.Where(w => w.State == EntityState.Modified))
            {
                var primaryEntry = GetEntityEntryByTypeAndId(entry.Entity);

                if (primaryEntry != null)
                {
                    var primaryEntity = primaryEntry.Entity as VALNEVIK.Huxley.API.Core.IEntity;

                    // Both contexts changed the entity, so only the inner context's modified
                    // properties are copied over; the primary's other modifications stay as they
                    // are.
                    if (primaryEntry.State == EntityState.Modified)
                    {
                        // This is a conflict only when both sides modified the same property to
                        // different current values. Example: inner Name A→B and primary A→B pass,
                        // but primary A→C throws.
                        var conflicts = DetectConflicts(entry, primaryEntry);

                        if (!string.IsNullOrEmpty(conflicts))
                        {
                            throw new Exception($"Matching entities (type:{primaryEntry.Entity.GetType().FullName}, id:{primaryEntity?.Id}) ({conflicts}) have been updated in both the primary and inner db context.");
                        }

                        foreach (var modifiedProp in entry.Properties.Where(w => w.IsModified))
                        {
                            var updatedPropertyName = modifiedProp.Metadata.Name;
                            var primaryEntryMatchingProperty = primaryEntry.Properties.Single(s => s.Metadata.Name == updatedPropertyName);
                            primaryEntryMatchingProperty.CurrentValue = modifiedProp.CurrentValue;
                        }

                        continue;
                    }

                    if (primaryEntry.State == EntityState.Unchanged)
                    {
                        // SetValues copies every property value from the inner entity, not only
                        // the modified ones. Setting the state to Modified then marks all
                        // properties as modified.
                        primaryEntry.CurrentValues.SetValues(entry.Entity);
                        primaryEntry.State = EntityState.Modified;
                        continue;
                    }

                    // A primary entry in any other state, such as Added or Deleted, cannot take
                    // the inner update.
                    throw new Exception($"The entity (type:{primaryEntry.Entity.GetType().FullName}, id:{primaryEntity?.Id}) was found to be in an unexpected state ({primaryEntry.State}).");
                }
                else
                {
                    var newEntry = this.Entry(entry.Entity);
                    newEntry.State = EntityState.Modified;
                }
            }

            foreach (var innerDbContext in _innerDbContexts)
            {
                innerDbContext.ChangeTracker.AcceptAllChanges();
            }
        }

        /// <summary>
        /// Intersects the names of the properties modified on each side and reports each shared one
        /// whose current values differ, as "prop:..,inner:old--&gt;new,primary:old--&gt;new;". The
        /// result is empty when no names are shared or all shared values agree.
        /// </summary>
        private string DetectConflicts(EntityEntry updated, EntityEntry entry)
        {
            var updatedEntries = updated.Properties.Where(w => w.IsModified);
            var updatedPropertyNames = updatedEntries.Select(s => s.Metadata.Name);

            var entries = entry.Properties.Where(w => w.IsModified);
            var propertyNames = entries.Select(s => s.Metadata.Name);

            var modifiedPropertyNames = updatedPropertyNames.Intersect(propertyNames);

            if (!modifiedPropertyNames.Any())
            {
                return string.Empty;
            }

            var conflictsDescription = new StringBuilder();
            foreach (var propertyName in modifiedPropertyNames)
            {
                var updatedProperty = updatedEntries.Single(s => s.Metadata.Name == propertyName);
                var updatedOriginalValue = updatedProperty.OriginalValue;
                var updatedCurrentValue = updatedProperty.CurrentValue;

                var primaryEntryModifiedProperty = entries.Single(s => s.Metadata.Name == propertyName);
                var primaryOriginalValue = primaryEntryModifiedProperty.OriginalValue;
                var primaryCurrentValue = primaryEntryModifiedProperty.CurrentValue;

                if (HasConflict(updatedCurrentValue, primaryCurrentValue))
                {
                    conflictsDescription.Append($"prop:{propertyName},inner:{updatedOriginalValue}-->{updatedCurrentValue},primary:{primaryOriginalValue}-->{primaryCurrentValue};");
                }

            }

            return conflictsDescription.ToString();
        }

        /// <summary>
        /// Null-aware comparison that falls back to a.Equals(b), so boxed values of different
        /// types, such as int 1 and long 1, count as a conflict.
        /// </summary>
        private bool HasConflict(object a, object b)
        {
            if (a == null && b == null)
                return false;

            if ((a != null && b == null) || (a == null && b != null))
                return true;

            return !a.Equals(b);
        }


        /// <summary>
        /// The list is cleared after disposal so the disposed contexts are neither merged nor
        /// disposed again.
        /// </summary>
        private void DisposeInnerContexts()
        {
            foreach (var context in _innerDbContexts)
            {
                context.Dispose();
            }

            _innerDbContexts.Clear();
        }

        #region IDataContext Members
        /// <summary>
        /// saves all queued changes to the database
        /// </summary>
        public bool SubmitChanges()
        {
            // The read-only check comes before any merging, so a rejected submit leaves the inner
            // contexts untouched.
            if (!IsDataSessionWriteable())
                throw new HuxleyDataSessionReadOnlyException();

            ApplyInnerDbContextChanges();

            // This resets all positive ids to 0
            ResetPositiveEntityIdsToZero();

            // The normal single save runs only when the workaround pass found nothing to order.
            // The method returns true or throws.
            if (!HandleInsertOrderWorkaround(SoldItemPriceMatrixLinesWorkaround, TimeSheetEntryWorkaround))
            {
                SubmitChangesWithRetry();
            }

            return true;
        }

        /// <summary>
        /// Each decider receives all tracked entries and returns the ones that must be inserted in
        /// order, and the results are concatenated. If nothing is picked, the order map is cleared
        /// and false is returned so the caller saves normally.
        /// </summary>
        private bool HandleInsertOrderWorkaround(params Func<IEnumerable<EntityEntryMap>, IEnumerable<EntityEntryMap>>[] workaroundDeciders)
        {
            // Deferred sequence: every decider enumerates the state manager again, but change
            // detection runs at most once because the force flag is cleared.
            IEnumerable<EntityEntryMap> entries = InternalEntriesWithDetectChangesIfNecessary().Select(entry => new {entry, entity = entry.Entity}).Select(a => new EntityEntryMap
            {
                EntityEntry = a.entry,
                Entity = a.entity,
            });

            List<EntityEntryMap> results = new List<EntityEntryMap>();
            foreach (var workaroundDecider in workaroundDeciders)
            {
                results.AddRange(workaroundDecider(entries));
            }

            var resultsWithSequence = results.Select(entry => new
            {
                entry.EntityEntry,
                entry.Entity,
                Sequence = this.GetInsertSequence(entry.Entity)
            });

            if (!resultsWithSequence.Any())
            {
                _entityInsertOrderMap.Clear();
                return false;
            }

            // Ascending insert sequence sets the order in which the picked entities reach the
            // database.
            var orderedEddWorkarounds = resultsWithSequence.OrderBy(o => o.Sequence).ToList();

            // Temporarily detach the entities so that they are not saved with the rest.
            foreach (var workaroundEntry in orderedEddWorkarounds)
            {
                workaroundEntry.EntityEntry.SetEntityState(EntityState.Detached);
            }

            // Save the remaining changes.
            SubmitChangesWithRetry();

            var stateManager = this.GetDependencies().StateManager;

            foreach (var workaroundEntry in orderedEddWorkarounds)
            {
                // Tracking is recreated as Added for each picked entity, and each is saved on its
                // own, so the rows are inserted one per save in sequence order.
                stateManager.GetOrCreateEntry(workaroundEntry.Entity).SetEntityState(EntityState.Added);

                // Save each entity in insert order.
                SubmitChangesWithRetry();
            }

            // The order map is cleared on both paths once the saves are done.
            _entityInsertOrderMap.Clear();
            return true;
        }
        #endregion
    }
}
