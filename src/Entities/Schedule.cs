/*
 * Holds a schedule record and its linked actions as a mapped entity with change notification and
 * lazy loading. The ScheduleAction rows sit in a notifying set whose attach and detach callbacks
 * keep each row's Schedule back-reference in step. Callers work with plain action ids through
 * Actions, which is backed by an id-tracking collection that OnLoaded seeds from the loaded rows.
 * Before insert or update, ids become new ScheduleAction rows, and the update and delete change
 * lists are built from those rows and from the collection's Added and Removed lists. Date setters
 * reject values outside the SQL Server datetime range.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("Schedule")]
    public class Schedule : BusinessObject, IBusinessEntity, ISAPISchedule, ILoadable
    {
        protected int _RecordID;
        private byte[] _ChangeCtr;
        protected int _Type;
        private string _Name;
        private DateTime _NextDue;
        private DateTime? _NextDue2;
        private DateTime _CreationDate;
        private ICollection<ScheduleAction> _ScheduleAction;
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        private void OnCreated()
        {
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }

        /// <summary>
        /// Id list behind Actions. It starts empty for a new schedule and is replaced in OnLoaded
        /// and in Copy.
        /// </summary>
        private IdTrackingCollection _actionsIdCollection = new IdTrackingCollection();

        public Schedule()
        {
            // Adding or removing through this set calls attach_ScheduleAction or
            // detach_ScheduleAction, which set or clear the row's Schedule.
            _ScheduleAction = new NotifyingHashSet<ScheduleAction>(this, attach_ScheduleAction, detach_ScheduleAction);
            // Default discriminator for this class; any later Type assignment must equal it.
            _Type = 4;
            this.OnCreated();
        }

        public Schedule(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                if (_RecordID != value)
                {
                    this.SendPropertyChanging();
                    _RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                if (_ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    _ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Type")]
        public int Type
        {
            get
            {
                return _Type;
            }
            set 
            {
                // Type cannot change after construction: assigning the current value does nothing,
                // and any other value throws.
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedWithInvalidEntityType, "Invalid Discriminator Value", value);
                }
            }
        }

        [Mapped]
        [StringLength(255)]
        [Column("Name")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.SendPropertyChanging();
                    _Name = value;
                    this.SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("NextDue", TypeName = "datetime")]
        public DateTime NextDue
        {
            get
            {
                return _NextDue;
            }
            set
            {
                if (_NextDue != value)
                {
                    // The range check runs only when the value differs. A default DateTime, year
                    // 1, is below SqlDateTime.MinValue and throws here. Assigning it while the
                    // field still holds its default passes, because the equality test skips
                    // validation.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    _NextDue = value;
                    this.SendPropertyChanged("NextDue");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("NextDue2", TypeName = "datetime")]
        public DateTime? NextDue2
        {
            get
            {
                return _NextDue2;
            }
            set
            {
                if (_NextDue2 != value)
                {
                    // Null skips the range check and is stored as it is.
                    if (value.HasValue)
                    {
                        if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    _NextDue2 = value;
                    this.SendPropertyChanged("NextDue2");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CreationDate", TypeName = "datetime")]
        public DateTime CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                if (_CreationDate != value)
                {
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.TransactionInsertFailedDataInvalidDatabase, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    _CreationDate = value;
                    this.SendPropertyChanged("CreationDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public ICollection<ScheduleAction> ScheduleAction
        {
            get
            {
                // Each read first lets the lazy loader fill the collection, then passes the
                // collection to the load invoker.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "ScheduleAction");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_ScheduleAction);
                }

                return _ScheduleAction;
            }
            set
            {
                // Replaces the whole collection without raising PropertyChanging. Only a
                // NotifyingHashSet receives this entity's services; any other collection is stored
                // as given.
                _ScheduleAction = value;
                (value as NotifyingHashSet<ScheduleAction>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        int IEntityServices.RealId
        {
            get { return this._RecordID; }
        }

        private void attach_ScheduleAction(ScheduleAction entity)
        {
            // Raised before the back-reference is set, so listeners see the change start for any
            // row added to the set.
            this.SendPropertyChanging();
            entity.Schedule = this;
        }

        private void detach_ScheduleAction(ScheduleAction entity)
        {
            this.SendPropertyChanging();
            entity.Schedule = null;
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #region Services

        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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

        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        #endregion

        public override Int32 Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// Type values accepted as schedules; the constructor of this class itself uses 4.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<Int32> Schedule_TypeIds = new List<Int32> { 1, 2, 3, 4 };

        #region Mapping

        [MapPropertyFrom("NextDue")]
        public virtual DateTime NextDueDate
        {
            get
            {
                return NextDue;
            }
            set
            {
                // Assigns only when the value differs, and does so through NextDue, so that
                // setter's range check and events still apply.
                if (value != NextDue)
                {
                    NextDue = value;
                }
            }
        }

        [MapPropertyFrom("NextDue2")]
        public DateTime? NextDueDate2
        {
            get
            {
                return NextDue2;
            }
            set
            {
                if (value != NextDue2)
                {
                    NextDue2 = value;
                }
            }
        }

        #endregion

        #region ILoadable

        public void OnLoaded()
        {
            // Reading ScheduleAction here can trigger lazy loading. The ActionId of every loaded
            // row then seeds a new tracking collection, which replaces the earlier one. The later
            // Added and Removed lists are read from this collection.
            _actionsIdCollection = new IdTrackingCollection(this.ScheduleAction.Select(action => action.ActionId));
        }

        #endregion

        #region Cloneable

        public ISAPISchedule Clone()
        {
            return new Schedule(this);
        }

        public Schedule(Schedule other)
            : this()
        {
            Copy(other);
        }

        protected void Copy(Schedule other)
        {
            CopyEntity(other);
            // The id collection is cloned rather than shared, so edits to the copy's Actions leave
            // the source's list unchanged.
            _actionsIdCollection = (IdTrackingCollection) other._actionsIdCollection.Clone();
        }

        #endregion

        #region Actions

        public virtual IList<int> Actions
        {
            // Returned directly, so callers edit the tracking collection itself. The changes
            // become rows only in PrepareForInsert or PrepareForUpdate.
            get { return _actionsIdCollection; }
        }

        public override void PrepareForInsert()
        {
            // Every id in Actions becomes a new ScheduleAction, and Add runs
            // attach_ScheduleAction, which points the row at this schedule. For ids 3 and 5, two
            // rows are added before the base insert preparation runs.
            foreach (var action in Actions)
            {
                var newScheduleAction = new ScheduleAction { ActionId = action };

                this.ScheduleAction.Add(newScheduleAction);
            }

            base.PrepareForInsert();
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The schedule and all its rows go in the second argument, the slot
            // GetChangeListForUpdate uses for deletions; the first argument is null.
            var modifiedEntities = new List<IPersistable> {this};

            modifiedEntities.AddRange(ScheduleAction.Cast<IPersistable>());

            return new ChangeList<IPersistable>(null, modifiedEntities);
        }

        public override void PrepareForUpdate()
        {
            // Only ids in Added get new rows; ids that were already loaded keep their existing
            // rows.
            foreach (var action in _actionsIdCollection.Added)
            {
                var newScheduleAction = new ScheduleAction { ActionId = action };

                this.ScheduleAction.Add(newScheduleAction);
            }

            base.PrepareForUpdate();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var modifiedEntities = new List<IPersistable>();
            var dataEntitiesToDelete = new List<IPersistable>();

            // Only rows whose RecordID is still new are sent as modified, such as those
            // PrepareForUpdate creates.
            modifiedEntities.AddRange(this.ScheduleAction.Where(sa => sa.RecordID.IsNew()).Cast<IPersistable>());

            // Each removed id must match exactly one row, because Single throws when no row or
            // several rows have that ActionId. If Removed holds 8 and the rows have ActionIds 5
            // and 8, the row for 8 is queued for deletion and the row for 5 stays.
            _actionsIdCollection.Removed.ForEach(action => dataEntitiesToDelete.Add(this.ScheduleAction.Single(sa => sa.ActionId == action)));

            // Modified rows come first and rows to delete second; the schedule itself is in
            // neither list.
            return new ChangeList<IPersistable>(modifiedEntities, dataEntitiesToDelete);
        }

        #endregion
    }
}
