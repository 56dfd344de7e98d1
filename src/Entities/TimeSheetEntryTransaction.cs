/*
 * Maps the TimeSheetEntryTransaction table as an Entity Framework Core entity. It holds the
 * RecordID key, the ChangeCtr timestamp, Memo, Date and a collection of lines. Each scalar setter
 * acts only when the value changes: it raises PropertyChanging, stores the value, raises
 * PropertyChanged with the property name, and then asks the injected IForceDetectChanges to detect
 * changes. The line collection is a NotifyingHashSet built with attach and detach callbacks that
 * set or clear each line's back-reference. Lazy-loading and load-invoker services come from the
 * constructor or from SetServices and are used whenever the collection is read.
 */
#region Generated code

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable enable

    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("TimeSheetEntryTransaction")]
    public partial class TimeSheetEntryTransaction : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.API.Entities.PayrollAU.ITimeSheetEntryTransaction, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITimeSheetEntryTransaction, IEntityServices
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string? _Memo;
        private DateTime _Date;
        /// <summary>
        /// Created by the constructor and replaced only through the TimeSheetEntryTransactionLine
        /// setter.
        /// </summary>
        private ICollection<TimeSheetEntryTransactionLine> _TimeSheetEntryTransactionLine;
    
    #pragma warning disable 169, 1591
        //extensions
        [NonSerialized]
        protected ILazyLoader? _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker? _LoadInvoker;
        /// <summary>
        /// Unlike the loader and invoker, this is filled only by SetServices; until then, every
        /// ForceDetectChanges call does nothing.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges? _ForceDetectChanges;
    #pragma warning restore


    /// <summary>
    /// Hooks this instance's own PropertyChanged event to OnPropertyChangedEvent, so every
    /// SendPropertyChanged call reaches it.
    /// </summary>
    private void OnCreated() {
        PropertyChanged +=                                      OnPropertyChangedEvent;
    }

    public TimeSheetEntryTransaction()
    {
        // The set gets this entity plus the attach and detach callbacks below.
        _TimeSheetEntryTransactionLine = new VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<TimeSheetEntryTransactionLine>(this, attach_TimeSheetEntryTransactionLine, detach_TimeSheetEntryTransactionLine);
        OnCreated();
    }

    /// <summary>
    /// Chains to the parameterless constructor, so the line set and the event hook exist before the
    /// services are stored.
    /// </summary>
    public TimeSheetEntryTransaction (ILazyLoader? lazyLoader, ILoadInvoker? loadInvoker)
        : this()
    {
        _LazyLoader = lazyLoader;
        _LoadInvoker = loadInvoker;
    }

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]

        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Assigning the current value raises no events and requests no change detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]
        [System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]

        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // Byte arrays are compared by reference, so a new array holding the same bytes
                // still counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        [System.ComponentModel.DataAnnotations.Schema.Column("Memo")]

        public string? Memo
        {
            get
            {
                return _Memo;
            }
            set
            {
                if (_Memo != value)
                {
                    SendPropertyChanging();
                    _Memo = value;
                    SendPropertyChanged("Memo");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Date", TypeName = "datetime")]

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    // Rejects dates outside SqlDateTime's range, 1753-01-01 to 9999-12-31. The
                    // exception is thrown before any event, so the stored date stays as it was.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.ValueOutOfRange, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _Date = value;
                    SendPropertyChanged("Date");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]

        public ICollection<TimeSheetEntryTransactionLine> TimeSheetEntryTransactionLine
        {
            get
            {
                // Every read first lets the lazy loader load the collection and then passes it to
                // the load invoker; either step is skipped when its service is absent.
                _LazyLoader?.Load(this, "TimeSheetEntryTransactionLine");
                _LoadInvoker?.Invoke(_TimeSheetEntryTransactionLine);
                return _TimeSheetEntryTransactionLine;
            }
            set
            {
                // Unlike the scalar setters, this one does no comparison and raises no change
                // events. Only a NotifyingHashSet value gets this entity's services injected.
                _TimeSheetEntryTransactionLine = value;
                ( value as VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<TimeSheetEntryTransactionLine> )?.InjectEntityServices(this);
        ( this as IEntityServices ).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Returns the key field without events or detection; lines copy it into their foreign key
        /// when this entity is assigned as their parent.
        /// </summary>
        int IEntityServices.RealId { get => _RecordID; }


        #region INotifyPropertyChanging Members

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler? PropertyChanging;

        #endregion

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        #endregion

        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging handlers are never
        /// told which property is changing.
        /// </summary>
        static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        protected virtual void SendPropertyChanging() {
            if (( this.PropertyChanging != null )) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The line's setter responds by calling Add on this collection and copying this entity's
        /// RealId into the line's foreign key.
        /// </summary>
        private void attach_TimeSheetEntryTransactionLine(TimeSheetEntryTransactionLine entity) {
            SendPropertyChanging();
            entity.TimeSheetEntryTransaction = this;
        }

        /// <summary>
        /// Clearing the line's parent sends it through the line setter's null branch, which resets
        /// its foreign key to 0.
        /// </summary>
        private void detach_TimeSheetEntryTransactionLine(TimeSheetEntryTransactionLine entity) {
            SendPropertyChanging();
            entity.TimeSheetEntryTransaction = null;
        }

        // Entity services
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
            // Only empty slots are filled, and each factory is called only for those, so services
            // passed to the constructor are kept.
            if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
            if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
            if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
        }
        void IEntityServices.ClearServices() {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        /// <summary>
        /// Does nothing when no detection service has been set.
        /// </summary>
        void IEntityServices.ForceDetectChanges() {
            _ForceDetectChanges?.ForceDetectChanges();
        }
        /// <summary>
        /// Writes the key field directly, so no events fire and no change detection is requested.
        /// </summary>
        void IEntityServices.ResetEntityId() {
            _RecordID = 0;
        }
    }

}
#pragma warning restore 1591
#endregion
