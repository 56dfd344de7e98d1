/*
 * An Entity Framework Core entity for one employee's payroll history record for a year and month,
 * owning a collection of per-category child rows. Callers read and edit amounts through a tracking
 * dictionary keyed by payroll category id and type, built once from the child rows; at save time,
 * PrepareForInsert and GetChangeListForUpdate turn that dictionary's added, removed and changed
 * entries into child rows to insert or delete. Scalar setters raise change events and ask an
 * injected service to force change detection. The lazy loader, load invoker and change-detection
 * services come from the constructor or SetServices and are dropped by ClearServices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("EmployeePayrollHistory")]
    public class EmployeePayrollHistory : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollHistory, VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollHistory
    {
        #region Properties

        private int _RecordId;
        /// <summary>
        /// The setter compares array references, so assigning a different array with the same bytes
        /// still raises both events and forces change detection.
        /// </summary>
        private byte[]      _ChangeCtr;
        private int			_Year;
        private int			_PayrollMonth;
        private int			_EmployeeId;
        private System.Collections.Generic.ICollection<EmployeePayrollHistoryPayrollCategory>			_EmployeePayrollHistoryPayrollCategory;
        /// <summary>
        /// These three services are not serialized, so after deserialization they stay null until
        /// SetServices runs; while null, the collection getter loads nothing and setters skip
        /// change detection.
        /// </summary>
        [NonSerialized] protected ILazyLoader _LazyLoader;
        [NonSerialized] protected ILoadInvoker _LoadInvoker;
        [NonSerialized] protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// Stays null until AmountTrackingDictionary is first read, or until Copy fills it with a
        /// clone of another instance's dictionary.
        /// </summary>
        private IEntityTrackingDictionary<IEmployeePayrollHistoryIndex, decimal> _amountTrackingDictionary;

        private void OnCreated()
        {
            // Every PropertyChanged raised by the setters is also routed to
            // OnPropertyChangedEvent.
            this.PropertyChanged += (sender, e) => OnPropertyChangedEvent(sender, e);
        }

        public EmployeePayrollHistory()
        {
            // The set is given this entity and the attach and detach methods below, which set or
            // clear each child's back-reference to this parent.
            _EmployeePayrollHistoryPayrollCategory = new NotifyingHashSet<EmployeePayrollHistoryPayrollCategory>(this, attach_EmployeePayrollHistoryPayrollCategory, detach_EmployeePayrollHistoryPayrollCategory);
            OnCreated();
        }
    
        /// <summary>
        /// Constructor for Entity Framework Core to inject its lazy loader; the chained constructor
        /// has already created the child collection.
        /// </summary>
        public EmployeePayrollHistory(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Key]
        [MappedAttribute]
        [Column("RecordId")]
        public int RecordId
        {
            get { return _RecordId; }
            set
            {
                // Same pattern in every scalar setter: nothing happens when the value is
                // unchanged; otherwise PropertyChanging fires before the field is written, then
                // PropertyChanged, then forced change detection.
                if (_RecordId != value)
                {
                    SendPropertyChanging();
                    _RecordId = value;
                    SendPropertyChanged("RecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        [Timestamp]
        [MappedAttribute]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute]
        [Column("Year")]
        public int Year
        {
            get { return _Year; }
            set
            {
                if (_Year != value)
                {
                    SendPropertyChanging();
                    _Year = value;
                    SendPropertyChanged("Year");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute]
        [Column("PayrollMonth")]
        public int PayrollMonth
        {
            get { return _PayrollMonth; }
            set
            {
                if (_PayrollMonth != value)
                {
                    SendPropertyChanging();
                    _PayrollMonth = value;
                    SendPropertyChanged("PayrollMonth");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute]
        [Column("EmployeeId")]
        public int EmployeeId
        {
            get { return _EmployeeId; }
            set
            {
                if (_EmployeeId != value)
                {
                    SendPropertyChanging();
                    _EmployeeId = value;
                    SendPropertyChanged("EmployeeId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute]
        public System.Collections.Generic.ICollection<EmployeePayrollHistoryPayrollCategory> EmployeePayrollHistoryPayrollCategory
        {
            get {
                // Each read of the collection first asks the lazy loader to load it and then
                // passes it to the load invoker, so any code here that reads the collection,
                // including the amount dictionary, can trigger loading.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "EmployeePayrollHistoryPayrollCategory");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_EmployeePayrollHistoryPayrollCategory);
                }

                return _EmployeePayrollHistoryPayrollCategory;
            }
            set
            {
                // The setter raises no change events; services are injected only when the new
                // value is a NotifyingHashSet, and any other collection type is stored as is.
                _EmployeePayrollHistoryPayrollCategory = value;
                (value as NotifyingHashSet<EmployeePayrollHistoryPayrollCategory>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        
        #endregion

        int IEntityServices.RealId => _RecordId;


        #region INotifyPropertyChanging members

        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// One shared instance, so every PropertyChanging event from this class carries an empty
        /// property name, not the name of the property being changed.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        #endregion

        #region INotifyPropertyChanged members

        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertychanging & INotifyPropertyChanged emitters

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Foreign keys, relationship methods

        /// <summary>
        /// PropertyChanging is raised on the parent before the child's back-reference is set;
        /// detach does the same before clearing it.
        /// </summary>
        private void attach_EmployeePayrollHistoryPayrollCategory(EmployeePayrollHistoryPayrollCategory entity)
        {
            this.SendPropertyChanging();
            entity.EmployeePayrollHistory = this;
        }

        private void detach_EmployeePayrollHistoryPayrollCategory(EmployeePayrollHistoryPayrollCategory entity)
        {
            this.SendPropertyChanging();
            entity.EmployeePayrollHistory = null;
        }

        #endregion
        
        /// <summary>
        /// Only empty slots are filled, and each factory is called only for a slot that is still
        /// null, so services passed to the constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader();
            }

            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker();
            }

            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges();
            }
        }

        /// <summary>
        /// After this, the collection getter no longer loads and setters no longer force change
        /// detection, until SetServices is called again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Writes the field directly, so no change events are raised and no change detection is
        /// forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordId = 0;
        }

        public override int Id
        {
            get
            {
                return RecordId;
            }
        }

        /// <summary>
        /// The setters raise events here, but their forced change detection does nothing yet
        /// because no change-detection service has been set on a new instance.
        /// </summary>
        public EmployeePayrollHistory(int employeeId, int payrollYear, int payrollPeriod)
            : this()
        {
            this.EmployeeId = employeeId;
            this.Year = payrollYear;
            this.PayrollMonth = payrollPeriod;
        }

        protected EmployeePayrollHistory(EmployeePayrollHistory source)
            : this()
        {
            Copy(source);
        }

        /// <summary>
        /// Reading other.AmountTrackingDictionary builds the source's dictionary if needed, which
        /// loads its children; the clone gets a new collection holding clones of each child,
        /// assigned through the property setter so services are injected into it.
        /// </summary>
        protected void Copy(EmployeePayrollHistory other)
        {
            CopyEntity(other);
            _amountTrackingDictionary = other.AmountTrackingDictionary.Clone();
            this.EmployeePayrollHistoryPayrollCategory = new NotifyingHashSet<EmployeePayrollHistoryPayrollCategory>();
            foreach (var empHistPC in other.EmployeePayrollHistoryPayrollCategory)
            {
                this.EmployeePayrollHistoryPayrollCategory.Add((EmployeePayrollHistoryPayrollCategory)empHistPC.Clone());
            }
        }

        /// <summary>
        /// Built once from the current children: each child becomes one entry keyed by category id
        /// and type with its amount, e.g. children (5, type 1, 100.00) and (7, type 2, 20.00) give
        /// two entries. Two children with the same id and type make Dictionary.Add throw
        /// ArgumentException. Later changes to the child collection are not reflected.
        /// </summary>
        protected IEntityTrackingDictionary<IEmployeePayrollHistoryIndex, decimal> AmountTrackingDictionary
        {
            get
            {
                if (_amountTrackingDictionary == null)
                {
                    var startingDictionary = new Dictionary<IEmployeePayrollHistoryIndex, decimal>();
                    var tuples = from e in this.EmployeePayrollHistoryPayrollCategory
                        select new {
                            PayrollCategoryId = e.PayrollCategoryId,
                            PayrollCategoryType = e.PayrollCategoryType,
                            Amount = e.Amount
                        };

                    foreach (var tuple in tuples)
                    {
                        var key = new EmployeePayrollHistoryIndexVO
                        {
                            PayrollCategoryId = tuple.PayrollCategoryId,
                            PayrollCategoryTypeEnum = (PayrollCategoryType)tuple.PayrollCategoryType
                        };
                        startingDictionary.Add(key, tuple.Amount);
                    }

                    // The starting values are wrapped so that later edits can be read back through
                    // AddedDictionary and RemovedDictionary when change lists are built.
                    _amountTrackingDictionary = new EntityTrackingDictionary2<IEmployeePayrollHistoryIndex, decimal, EmployeePayrollHistoryIndexVO>(startingDictionary);
                }
                return _amountTrackingDictionary;
            }
        }

        #region ICloneable<ISAPIEmployeePayrollHistory> Members


        /// <summary>
        /// Returns a deep copy built by the protected copy constructor.
        /// </summary>
        public ISAPIEmployeePayrollHistory Clone()
        {
            return new EmployeePayrollHistory(this);
        }

        #endregion

        public override void PrepareForInsert()
        {
            // Each entry in AddedDictionary becomes a new child row, prepared and added to the
            // collection before the base class prepares this entity.
            foreach (var kvp in this.AmountTrackingDictionary.AddedDictionary)
            {
                var empDet = new EmployeePayrollHistoryPayrollCategory(kvp.Key.PayrollCategoryId, (int)kvp.Key.PayrollCategoryTypeEnum, kvp.Value);
                empDet.PrepareForInsert();
                EmployeePayrollHistoryPayrollCategory.Add(empDet);
            }
            base.PrepareForInsert(); 
        }

        /// <summary>
        /// The children's lists are gathered first; the result lists the base entries followed by
        /// those of each child.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var list = new List<IPersistable>();

            foreach (var e in EmployeePayrollHistoryPayrollCategory)
            {
                list.AddRange(e.GetListForAttach());
            }

            return base.GetListForAttach().Concat(list);
        }

        /// <summary>
        /// Each child's own delete change list is merged into the base one, so its inserts and
        /// deletes are kept as well as this entity's.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var itemsToInsert = new List<IPersistable>();
            var itemsToDelete = new List<IPersistable>();

            foreach (var e in EmployeePayrollHistoryPayrollCategory)
            {
                var list = e.GetChangeListForDelete();
                itemsToInsert.AddRange(list.ItemsToInsert);
                itemsToDelete.AddRange(list.ItemsToDelete);
            }

            return base.GetChangeListForDelete().MergeWith(new ChangeList<IPersistable>(itemsToInsert, itemsToDelete));            
        }

        /// <summary>
        /// Used to perform any necessary data prep and entity update, at entity level, that needs to occur prior to
        /// stating update unit of work. This method will get fired from entity itself, however, its here to be used on graphs.
        /// </summary>
        public override void PrepareForUpdate()
        {
            // Children are prepared before the base class prepares this entity.
            foreach (var e in EmployeePayrollHistoryPayrollCategory)
            {
                e.PrepareForUpdate();
            }
            base.PrepareForUpdate();
        }

        /// <summary>
        /// Builds a lookup key; lookups with a fresh instance match existing keys only if this key
        /// type compares by value.
        /// </summary>
        private EmployeePayrollHistoryIndexVO NewEmployeePayrollHistoryIndexVO(int payrollCategoryId, int payrollCategoryType)
        {
            return new EmployeePayrollHistoryIndexVO
            {
                PayrollCategoryId = payrollCategoryId,
                PayrollCategoryTypeEnum = (PayrollCategoryType)payrollCategoryType
            };
        }

        /// <summary>
        /// Existing child rows are never changed in place: a changed amount becomes a delete of the
        /// old row plus an insert of a new one. For example, a child (5, type 1, 100) whose
        /// dictionary entry is now 120 has no identical child, so (5, type 1, 120) is inserted, and
        /// since 120 differs from 100 the old row is deleted.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var itemsToInsert = new List<IPersistable>();
            var itemsToDelete = new List<IPersistable>();

            foreach (var line in this.AmountTrackingDictionary.AddedDictionary)
            {
                var empDet = new EmployeePayrollHistoryPayrollCategory(line.Key.PayrollCategoryId, (int)line.Key.PayrollCategoryTypeEnum, line.Value);
                // The parent id is set explicitly because these new rows are never added to the
                // child collection here.
                empDet.EmployeePayrollHistoryId = this.RecordId;
                itemsToInsert.AddRange(empDet.GetChangeListForInsert().ItemsToInsert);
            }

            // Walks the tracking dictionary's own pairs, skipping keys in AddedDictionary (already
            // inserted above) and keys in RemovedDictionary (handled by the delete queries below).
            foreach (var line in this.AmountTrackingDictionary.Where(t => !this.AmountTrackingDictionary.AddedDictionary.ContainsKey(t.Key) && !this.AmountTrackingDictionary.RemovedDictionary.ContainsKey(t.Key)))
            {
                var identicalCount =
                    this.EmployeePayrollHistoryPayrollCategory.Count(
                        e =>
                            e.PayrollCategoryId == line.Key.PayrollCategoryId &&
                            e.PayrollCategoryType == (int) line.Key.PayrollCategoryTypeEnum && 
                            e.Amount == line.Value);

                if (identicalCount == 0)
                {
                    // Result count = 0 it means the amount is either new or modified
                    var empDetMod = new EmployeePayrollHistoryPayrollCategory(line.Key.PayrollCategoryId, (int)line.Key.PayrollCategoryTypeEnum, line.Value);
                    empDetMod.EmployeePayrollHistoryId = this.RecordId;
                    itemsToInsert.AddRange(empDetMod.GetChangeListForInsert().ItemsToInsert);                
                }
            }

            // Both queries are deferred and run only when the Union below is enumerated.
            var existingFilteredByNew = from m in this.EmployeePayrollHistoryPayrollCategory
                where this.AmountTrackingDictionary.RemovedDictionary.ContainsKey(NewEmployeePayrollHistoryIndexVO(m.PayrollCategoryId, m.PayrollCategoryType))
                select m;
                
            // The ContainsKey test comes first, and || short-circuits, so the indexer runs only
            // for keys that exist and cannot throw KeyNotFoundException.
            var existingFilteredByModified = from e in this.EmployeePayrollHistoryPayrollCategory
                where !this.AmountTrackingDictionary.ContainsKey(NewEmployeePayrollHistoryIndexVO(e.PayrollCategoryId, e.PayrollCategoryType)) ||
                      this.AmountTrackingDictionary[NewEmployeePayrollHistoryIndexVO(e.PayrollCategoryId, e.PayrollCategoryType)] != e.Amount
                select e;

            // Union keeps each child once even when it matches both queries, so no row is deleted
            // twice.
            foreach (var item in existingFilteredByNew.Union(existingFilteredByModified))
            {
                var list = item.GetChangeListForDelete();
                itemsToDelete.AddRange(list.ItemsToDelete);
            }

            return base.GetChangeListForUpdate().MergeWith(new ChangeList<IPersistable>(itemsToInsert, itemsToDelete));            
        }

        public int PayrollYear
        {
            get { return this.Year; }
        }
        public int PayrollPeriod
        {
            get { return this.PayrollMonth; }
        }

        /// <summary>
        /// Returns the tracking dictionary itself, not a copy, so edits made through it are what
        /// PrepareForInsert and GetChangeListForUpdate turn into rows; the first read builds it and
        /// may load the children.
        /// </summary>
        public IDictionary<IEmployeePayrollHistoryIndex, decimal> Amount
        {
            get
            {
                return this.AmountTrackingDictionary;
            }
        }
    }
}
