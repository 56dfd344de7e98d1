/*
 * Represents one activity slip transaction row, mapped to the ActivitySlipTransaction table, with
 * its scalar columns, a customer card reference and collections of lines and sale events. Every
 * property setter raises change-notification events and then asks the injected change detector to
 * detect changes. Navigation getters call the lazy loader and load invoker before returning their
 * backing field. Alongside the mapped line collection, the entity keeps a separate tracking
 * collection exposed as Lines. OnLoaded seeds that collection from the loaded lines,
 * PrepareForInsert copies its items into the mapped collection, and GetChangeListForUpdate reports
 * its added and removed items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using VALNEVIK.Huxley.Services.API.TimeBilling.Services;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The event fields, the card reference and the injected services are marked NonSerialized, so
    /// serialization carries only the column values and the child collections.
    /// </summary>
    [Table("ActivitySlipTransaction")]
    [Serializable]
    public class ActivitySlipTransaction : BusinessObject, IBusinessEntity, ISAPIActivitySlipTransaction, ILoadable
    {
        #region Primitive Properties

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // The changing event is raised before the field is written and the changed event
                // after it, so a changing listener still reads the old value.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // This is a reference comparison of arrays, so assigning a new array with
                // identical bytes still counts as a change and raises both events.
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
        [Column("CustomerId")]
        public int? CustomerId
        {
            get { return _CustomerId; }
            set
            {
                // Equals on the boxed nullables treats null and null as equal, so clearing an
                // already empty id raises nothing.
                if (!Equals(_CustomerId, value))
                {
                    SendPropertyChanging();
                    _CustomerId = value;
                    SendPropertyChanged("CustomerId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ActivitySlipTransactionDate", TypeName = "datetime")]
        public DateTime? ActivitySlipTransactionDate
        {
            get { return _ActivitySlipTransactionDate; }
            set
            {
                if (_ActivitySlipTransactionDate != value)
                {
                    if (value != null)
                    {
                        // The range check runs before any event is raised, so an out-of-range
                        // value such as default(DateTime) throws and leaves the field and its
                        // listeners untouched; null skips the check.
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                        {
                            throw
                                new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                        }
                    }

                    SendPropertyChanging();
                    _ActivitySlipTransactionDate = value;
                    SendPropertyChanged("ActivitySlipTransactionDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// StringLength is only a validation attribute; the setter itself accepts a string of any
        /// length.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("Memo")]
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo != value)
                {
                    SendPropertyChanging();
                    _Memo = value;
                    SendPropertyChanged("Memo");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The card is reached only inside this class; the getter asks the lazy loader for "Card"
        /// before returning the field, so it may trigger a load on each read while services are
        /// set.
        /// </summary>
        [MappedAttribute]
        private Card Card
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Card");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Card);

                return _Card;
            }
            set
            {
                if (!ReferenceEquals(_Card, value))
                {
                    SendPropertyChanging();
                    _Card = value;
                    SendPropertyChanged("Card");

                    if (value != null)
                    {
                        // CustomerId is written through its backing field, so no CustomerId
                        // notifications fire; the id comes from the card's RealId, which is the
                        // card's current record id.
                        _CustomerId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CustomerId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public ICollection<ActivitySlipTransactionLine> ActivitySlipTransactionLine
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "ActivitySlipTransactionLine");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke<ActivitySlipTransactionLine>(_ActivitySlipTransactionLine);

                return _ActivitySlipTransactionLine;
            }
            set
            {
                // Replacing the collection raises no change events; only a NotifyingHashSet gets
                // this entity's services injected, and any other collection type is stored as it
                // is.
                _ActivitySlipTransactionLine = value;
                (value as NotifyingHashSet<ActivitySlipTransactionLine>)?.InjectEntityServices(this);
                ((IEntityServices) this).ForceDetectChanges();
            }
        }

        [MappedAttribute]
        public ICollection<SaleEvent> SaleEvent
        {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "SaleEvent");

                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke<SaleEvent>(_SaleEvent);

                return _SaleEvent;
            }
            set
            {
                _SaleEvent = value;
                (value as NotifyingHashSet<SaleEvent>)?.InjectEntityServices(this);
                ((IEntityServices) this).ForceDetectChanges();
            }
        }

        #endregion

        #region IEntityServices Entities

        /// <summary>
        /// RealId reads the backing field directly, so it never triggers lazy loading or events.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        #endregion

        #region Entity Collection

        /// <summary>
        /// This tracking list is not mapped and is separate from the mapped
        /// ActivitySlipTransactionLine collection; OnLoaded and Copy replace it, and the update
        /// change list reads its Added and Removed sets.
        /// </summary>
        private EntityTrackingCollection<IActivitySlipTransactionLine, ISAPIActivitySlipTransactionLine, ActivitySlipTransactionLine> _lines = new EntityTrackingCollection<IActivitySlipTransactionLine, ISAPIActivitySlipTransactionLine, ActivitySlipTransactionLine>();

        #endregion

        #region Notification Methods



        /// <summary>
        /// An event fired when a property is about to be changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// An event fired when a property has been changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event raised when the <see cref="PropertyChanging"/> event is to be fired.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Listeners receive a shared argument with an empty property name, so a changing
            // handler cannot tell which property is about to change.
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);

        }

        /// <summary>
        /// Event raised when the <see cref="PropertyChanged"/> event is to be fired.
        /// </summary>
        /// <param name="propertyName">Property that we have changed.</param>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }

        #endregion


        #region Removing Associated Entities Methods

        /// <summary>
        /// This and the next three handlers are registered with the notifying sets in the
        /// constructor; each one sets or clears the back-reference on the child, and the child's
        /// setter returns early when it already holds that value.
        /// </summary>
        private void attach_ActivitySlipTransactionLine(ActivitySlipTransactionLine entity)
        {
            SendPropertyChanging();
            entity.ActivitySlipTransaction = this;
        }

        private void detach_ActivitySlipTransactionLine(ActivitySlipTransactionLine entity)
        {
            SendPropertyChanging();
            entity.ActivitySlipTransaction = null;
        }

        private void attach_SaleEvent(SaleEvent entity)
        {
            SendPropertyChanging();
            entity.ActivitySlipTransaction = this;
        }

        private void detach_SaleEvent(SaleEvent entity)
        {
            SendPropertyChanging();
            entity.ActivitySlipTransaction = null;
        }

        /// <summary>
        /// Only empty slots are filled, so services passed to the Entity Framework constructor are
        /// kept, and a factory runs only for a missing service.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader.Invoke();

            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker.Invoke();

            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges.Invoke();
        }

        /// <summary>
        /// Once cleared, navigation getters return their backing fields without loading, and
        /// setters skip change detection.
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
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// The id is written through the backing field, so no notification or change detection
        /// follows.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        #endregion
        #region Private Fields

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int? _CustomerId;
        private DateTime? _ActivitySlipTransactionDate;
        private string _Memo;
        [NonSerialized]
        private Card _Card;
        private ICollection<ActivitySlipTransactionLine> _ActivitySlipTransactionLine;
        private ICollection<SaleEvent> _SaleEvent;

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        /// <summary>
        /// Subscribing the base handler to this object's own PropertyChanged routes every setter
        /// change into the base class.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        /// <summary>
        /// Default constructor.
        /// Notice that all Entity types require a Public or Protected default constructor.
        /// </summary>
        public ActivitySlipTransaction()
        {
            _Card = null;
            // Both sets exist before OnCreated runs, so no navigation collection is null on a new
            // entity.
            _ActivitySlipTransactionLine = new NotifyingHashSet<ActivitySlipTransactionLine>(this,
                    attach_ActivitySlipTransactionLine, detach_ActivitySlipTransactionLine);
            _SaleEvent = new NotifyingHashSet<SaleEvent>(this,
                    attach_SaleEvent, detach_SaleEvent);

            OnCreated();
        }

        /// <summary>
        /// Constructor used by Entity Framework if there are navigation properties present.
        /// </summary>
        /// <param name="lazyLoader">A lazy loader.</param>
        public ActivitySlipTransaction(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // The change detector is not supplied here; it arrives later through SetServices,
            // which leaves these two loaders in place.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }


        #region Overrides of Entity

        public override int Id => RecordID;

        #endregion

        /// <summary>
        /// Copy constructor that uses a deep copy algorithm.
        /// </summary>
        protected ActivitySlipTransaction(ActivitySlipTransaction source)
            : this()
        {
            this.Copy(source);
        }

        /// <summary>
        /// Copies the values of this instance onto another, using a deep copy algorithm.
        /// </summary>
        /// <param name="other">The instance to copy onto.</param>
        protected void Copy(ActivitySlipTransaction other)
        {
            // CopyEntity runs first and _lines is assigned after it, so whatever CopyEntity leaves
            // in _lines is replaced by the clone of the source's tracking list.
            this.CopyEntity(other);
            // The tracking list is cloned, so lines added to or removed from the clone leave the
            // source as it was.
            this._lines = other._lines.Clone();
        }

        /// <summary>
        /// Called after the entity has been loaded.
        /// </summary>
        /// <remarks>
        /// This can be useful to do additional processing of the entity after it's been loaded.
        /// </remarks>
        public void OnLoaded()
        {
            // Reading ActivitySlipTransactionLine goes through the lazy loader first; any lines
            // tracked before this call are discarded along with the old list.
            this._lines = new EntityTrackingCollection<IActivitySlipTransactionLine, ISAPIActivitySlipTransactionLine, ActivitySlipTransactionLine>(this.ActivitySlipTransactionLine.Cast<IActivitySlipTransactionLine>());
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance as a <see cref="ISAPIActivitySlipTransaction"/>.</returns>
        public ISAPIActivitySlipTransaction Clone()
        {
            return new ActivitySlipTransaction(this);
        }

        #region Overrides of BusinessObject

        public override void PrepareForInsert()
        {
            // Each tracked line is added to the mapped collection, which sets its back-reference,
            // and is then prepared. A tracked item that is not an ActivitySlipTransactionLine
            // makes the cast throw InvalidCastException.
            base.PrepareForInsert();

            foreach (IActivitySlipTransactionLine e in this.Lines)
            {
                this.ActivitySlipTransactionLine.Add((ActivitySlipTransactionLine)e);
                ((ActivitySlipTransactionLine)e).PrepareForInsert();
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // Only the tracking list is read: its added items go in the first, save, argument and
            // its removed items in the second, delete, argument; the mapped collection is not
            // consulted.
            return new ChangeList<IPersistable>(_lines.Added.Cast<IPersistable>(), _lines.Removed.Cast<IPersistable>());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var itemsToDelete = new List<IPersistable> { this };

            // The mapped, lazily loaded collection is walked here rather than the tracking list.
            // With two lines, the result is this entity followed by each line's own delete items,
            // in collection order.
            foreach (var line in this.ActivitySlipTransactionLine)
            {
                itemsToDelete.AddRange(line.GetChangeListForDelete().ItemsToDelete);
            }

            // Nothing is saved during a delete, so the first argument is null.
            return new ChangeList<IPersistable>(null, itemsToDelete);
        }

        #endregion

        #region Implementation of IActivitySlipTransaction

        public IList<IActivitySlipTransactionLine> Lines
        {
            // The tracking list itself is returned, not a copy, so a caller's additions and
            // removals are the ones that GetChangeListForUpdate reports.
            get { return _lines; }
        }

        #endregion
    }
}
