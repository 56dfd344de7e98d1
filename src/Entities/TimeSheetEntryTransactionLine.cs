/*
 * Maps the TimeSheetEntryTransactionLine table as an Entity Framework Core entity. It holds the
 * RecordID key, the ChangeCtr timestamp, two foreign key integers, HoursPaid, and references to
 * its timesheet entry and parent transaction. The scalar setters follow the same change-only
 * pattern of changing event, store, changed event and change detection. HoursPaid must also fit a
 * decimal with precision 19 and scale 6. The two reference setters copy the referenced entity's
 * RealId into the matching foreign key. The parent setter also moves the line between parents'
 * line collections. Lazy loading, load invocation and change detection work as they do on the
 * parent.
 */
using VALNEVIK.Huxley.API;
#region Generated code

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable enable

    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("TimeSheetEntryTransactionLine")]
    public partial class TimeSheetEntryTransactionLine : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.API.Entities.PayrollAU.ITimeSheetEntryTransactionLine, VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPITimeSheetEntryTransactionLine, IEntityServices
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        /// <summary>
        /// Also overwritten by the TimeSheetEntryTransaction setter whenever the parent reference
        /// changes.
        /// </summary>
        private int _TimeSheetEntryTransactionId;
        /// <summary>
        /// Also overwritten by the TimesheetEntry setter whenever that reference changes.
        /// </summary>
        private int _TimeSheetEntryId;
        private decimal _HoursPaid;
        /// <summary>
        /// Not serialized, so a serialized line keeps TimeSheetEntryId but loses this reference;
        /// the parent reference below is serialized.
        /// </summary>
        [NonSerialized]
        private TimesheetEntry? _TimesheetEntry;
        private TimeSheetEntryTransaction? _TimeSheetEntryTransaction;
    
    #pragma warning disable 169, 1591
        //extensions
        [NonSerialized]
        protected ILazyLoader? _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker? _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges? _ForceDetectChanges;
    #pragma warning restore


    private void OnCreated() {
        PropertyChanged +=                                      OnPropertyChangedEvent;
    }

    public TimeSheetEntryTransactionLine()
    {
        _TimesheetEntry = default;
        _TimeSheetEntryTransaction = default;
        OnCreated();
    }

    /// <summary>
    /// Chains to the parameterless constructor, so both references start null and the event hook is
    /// in place.
    /// </summary>
    public TimeSheetEntryTransactionLine (ILazyLoader? lazyLoader, ILoadInvoker? loadInvoker)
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
        [System.ComponentModel.DataAnnotations.Schema.Column("TimeSheetEntryTransactionId")]

        public int TimeSheetEntryTransactionId
        {
            get
            {
                return _TimeSheetEntryTransactionId;
            }
            set
            {
                // Setting the foreign key directly leaves _TimeSheetEntryTransaction untouched, so
                // the key and the reference can differ until the reference is assigned again.
                if (_TimeSheetEntryTransactionId != value)
                {
                    SendPropertyChanging();
                    _TimeSheetEntryTransactionId = value;
                    SendPropertyChanged("TimeSheetEntryTransactionId");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("TimeSheetEntryId")]

        public int TimeSheetEntryId
        {
            get
            {
                return _TimeSheetEntryId;
            }
            set
            {
                // As with the other foreign key, this does not touch _TimesheetEntry.
                if (_TimeSheetEntryId != value)
                {
                    SendPropertyChanging();
                    _TimeSheetEntryId = value;
                    SendPropertyChanged("TimeSheetEntryId");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("HoursPaid")]

        public decimal HoursPaid
        {
            get
            {
                return _HoursPaid;
            }
            set
            {
                if (_HoursPaid != value)
                {
                    try {
                        // The converted value is thrown away and the conversion serves only as a
                        // range check. For example, 12345678901234 has 14 integer digits, more
                        // than the 13 allowed by precision 19 and scale 6, so SqlDecimal throws
                        // and the error is rethrown as HuxleyDataException. The stored _HoursPaid
                        // keeps the value exactly as given.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    } catch (Exception ex) {
                        throw new HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.ValueOutOfRange, ex);
                    }
                    SendPropertyChanging();
                    _HoursPaid = value;
                    SendPropertyChanged("HoursPaid");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]

        private TimesheetEntry? TimesheetEntry
        {
            get
            {
                _LazyLoader?.Load(this, "TimesheetEntry");
                _LoadInvoker?.Invoke(_TimesheetEntry);
                return _TimesheetEntry;
            }
            set
            {
                // Compared by reference, so a different instance standing for the same entry still
                // counts as a change.
                if (!ReferenceEquals(_TimesheetEntry,value))
                {
                    SendPropertyChanging();
                    _TimesheetEntry = value;
                    SendPropertyChanged("TimesheetEntry");
                    // The foreign key follows the reference: an entry whose RealId is 42 sets
                    // TimeSheetEntryId to 42, and null resets it to 0. The key field is written
                    // directly, so no separate TimeSheetEntryId event is raised.
                    if (value != null) {
                        _TimeSheetEntryId = ( value as IEntityServices ).RealId;
                    } else {
                        _TimeSheetEntryId = default(int);
                    }
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }


        [MappedAttribute]

        public TimeSheetEntryTransaction? TimeSheetEntryTransaction
        {
            get
            {
                _LazyLoader?.Load(this, "TimeSheetEntryTransaction");
                _LoadInvoker?.Invoke(_TimeSheetEntryTransaction);
                return _TimeSheetEntryTransaction;
            }
            set
            {
                // The old parent is captured so the line can be taken out of that parent's
                // collection.
                var previous = _TimeSheetEntryTransaction;
                if (!ReferenceEquals(previous,value))
                {
                    SendPropertyChanging();
                    if (previous != null) {
                        // The field is cleared before Remove, so a call back into this setter with
                        // null, as the parent's detach callback makes, finds nothing to do.
                        _TimeSheetEntryTransaction=null; previous.TimeSheetEntryTransactionLine.Remove(this);
                    }
                    // The new parent is stored before Add, so the parent's attach callback
                    // assigning this same parent returns at the reference check.
                    _TimeSheetEntryTransaction = value;
                    if (value != null) {
                        value.TimeSheetEntryTransactionLine.Add(this);
                        // For example, a parent whose RealId is 7 sets TimeSheetEntryTransactionId
                        // to 7; with no parent the key becomes 0.
                        _TimeSheetEntryTransactionId = ( value as IEntityServices ).RealId;
                    } else {
                        _TimeSheetEntryTransactionId = default(int);
                    }
                    // Raised only after both collections and the foreign key are updated, unlike
                    // TimesheetEntry, which raises its event before its key changes.
                    SendPropertyChanged("TimeSheetEntryTransaction");
        ( this as IEntityServices ).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Read by the parent when it copies this line's key; it returns the field without loading
        /// anything.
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
        /// One shared empty-name instance, so PropertyChanging never identifies the property.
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
                // Entity services
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
            // Fills only empty service slots and calls a factory only when its slot is empty.
            if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
            if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
            if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
        }
        void IEntityServices.ClearServices() {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        void IEntityServices.ForceDetectChanges() {
            _ForceDetectChanges?.ForceDetectChanges();
        }
        void IEntityServices.ResetEntityId() {
            // Writes the key field directly, skipping events and change detection.
            _RecordID = 0;
        }
    }

}
#pragma warning restore 1591
#endregion
