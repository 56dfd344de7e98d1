/*
 * Holds a single AccountingProperties row of fiscal settings: conversion date, last fiscal month,
 * current fiscal year, number of periods, and the rollover dates with the previous month and year.
 * Each mapped setter compares the new value, checks date columns against the SQL datetime range,
 * raises PropertyChanging, stores the value, raises PropertyChanged and then asks any injected
 * change-detection service to run. Services arrive through the two-argument constructor or
 * SetServices and are dropped by ClearServices. StartOfFinancialYear derives its date from
 * CurrentFiscalYear and LastFiscalMonth, and the IRowVersion members expose RecordID and ChangeCtr
 * in the forms IsNew and RowVersion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.General;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Xml.Serialization;
    using API = VALNEVIK.Huxley.API;

    [Serializable]
    [Table("AccountingProperties")]
    public class AccountingProperties : IBusinessEntity, IEntityServices, INotifyPropertyChanging, INotifyPropertyChanged,
        BusinessLayer.API.IIntAccountingProperties,
        API.Core.IAccountingProperties,
        API.Core.IRowVersion,
        API.Entities.IEntityUidSupport
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private DateTime _ConvertDate;
        private int _LastFiscalMonth;
        private int _CurrentFiscalYear;
        private int _NumberPeriods;
        private DateTime? _LastRolloverDate;
        private int? _PreviousLastFiscalMonth;
        private int? _PreviousFiscalYear;
        private DateTime? _RolloverReversalDate;
        private Guid? _UID;
        private DateTime _LastModified;
        /// <summary>
        /// A single shared instance is passed on every PropertyChanging raise, so changing
        /// listeners are not told which property is about to change.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// These services are not serialized; after deserialization setters request no change
        /// detection until SetServices supplies them again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Runs through this() in both constructors, giving each instance a fresh UID and a current
        /// LastModified; unlike AccountRegister it subscribes no handler to its own
        /// PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices();

        }

        public AccountingProperties()
        {

            OnCreated();
        }

        /// <summary>
        /// _ForceDetectChanges is not injected here and stays null until SetServices, so early
        /// setter calls raise events without requesting change detection.
        /// </summary>
        public AccountingProperties(
            ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Repeating the current value is a no-op: no events and no change detection.
                if ((_RecordID != value))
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
                // The byte arrays are compared by reference, so a new array with identical bytes
                // is still treated as a change.
                if ((_ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    _ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ConvertDate", TypeName = "datetime")]
        public DateTime ConvertDate
        {
            get
            {
                return _ConvertDate;
            }
            set
            {
                if ((_ConvertDate != value))
                {
                    // Ensure value meets column requirements
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        // A default(DateTime) lies below SqlDateTime.MinValue and is rejected
                        // here, before any event is raised or the field changes.
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, "Invalid Date", value);
                    }

                    this.SendPropertyChanging();
                    _ConvertDate = value;
                    this.SendPropertyChanged("ConvertDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastFiscalMonth")]
        public int LastFiscalMonth
        {
            get
            {
                return _LastFiscalMonth;
            }
            set
            {
                // No range check is applied, so any int, including values outside 1 to 12, is
                // stored as given.
                if ((_LastFiscalMonth != value))
                {
                    this.SendPropertyChanging();
                    _LastFiscalMonth = value;
                    this.SendPropertyChanged("LastFiscalMonth");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CurrentFiscalYear")]
        public int CurrentFiscalYear
        {
            get
            {
                return _CurrentFiscalYear;
            }
            set
            {
                if ((_CurrentFiscalYear != value))
                {
                    this.SendPropertyChanging();
                    _CurrentFiscalYear = value;
                    this.SendPropertyChanged("CurrentFiscalYear");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("NumberPeriods")]
        public int NumberPeriods
        {
            get
            {
                return _NumberPeriods;
            }
            set
            {
                // Any int is accepted here, including zero or negative values.
                if ((_NumberPeriods != value))
                {
                    this.SendPropertyChanging();
                    _NumberPeriods = value;
                    this.SendPropertyChanged("NumberPeriods");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastRolloverDate", TypeName = "datetime")]
        public Nullable<DateTime> LastRolloverDate
        {
            get
            {
                return _LastRolloverDate;
            }
            set
            {
                if ((_LastRolloverDate != value))
                {
                    // Ensure value meets column requirements
                    if (value != null)
                    {
                        // Null skips the range check, so the date can always be cleared; only
                        // non-null values must fit the SQL datetime range.
                        if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, "Invalid Date", value);
                        }
                    }

                    this.SendPropertyChanging();
                    _LastRolloverDate = value;
                    this.SendPropertyChanged("LastRolloverDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("PreviousLastFiscalMonth")]
        public Nullable<int> PreviousLastFiscalMonth
        {
            get
            {
                return _PreviousLastFiscalMonth;
            }
            set
            {
                if ((_PreviousLastFiscalMonth != value))
                {
                    this.SendPropertyChanging();
                    _PreviousLastFiscalMonth = value;
                    this.SendPropertyChanged("PreviousLastFiscalMonth");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("PreviousFiscalYear")]
        public Nullable<int> PreviousFiscalYear
        {
            get
            {
                return _PreviousFiscalYear;
            }
            set
            {
                if ((_PreviousFiscalYear != value))
                {
                    this.SendPropertyChanging();
                    _PreviousFiscalYear = value;
                    this.SendPropertyChanged("PreviousFiscalYear");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("RolloverReversalDate", TypeName = "datetime")]
        public Nullable<DateTime> RolloverReversalDate
        {
            get
            {
                return _RolloverReversalDate;
            }
            set
            {
                if ((_RolloverReversalDate != value))
                {
                    // Ensure value meets column requirements
                    if (value != null)
                    {
                        // Same rule as LastRolloverDate: null is always accepted, other values
                        // must fit the SQL datetime range or the setter throws without raising
                        // events.
                        if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, "Invalid Date", value);
                        }
                    }

                    this.SendPropertyChanging();
                    _RolloverReversalDate = value;
                    this.SendPropertyChanged("RolloverReversalDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UID")]
        public Guid? UID
        {
            get
            {
                return _UID;
            }
            set
            {
                if ((_UID != value))
                {
                    this.SendPropertyChanging();
                    _UID = value;
                    this.SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public DateTime LastModified
        {
            get
            {
                return _LastModified;
            }
            set
            {
                if ((_LastModified != value))
                {
                    // Ensure value meets column requirements
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, "Invalid Date", value);
                    }

                    this.SendPropertyChanging();
                    _LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region Entity
        int IEntityServices.RealId { get { return _RecordID; } }
        #endregion

        #region Interface Method Implementations
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
        {
            // Only empty slots are filled, so services passed to the constructor survive and their
            // factories are not invoked.
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader.Invoke();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker.Invoke();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        void IEntityServices.ClearServices()
        {
            // Afterwards setters still raise events but request no change detection.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Does nothing when no service is attached, so setters stay usable during construction
            // and after ClearServices.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // The field is written directly, so no change events are raised and no change
            // detection is requested.
            _RecordID = 0;
        }

        #endregion

        #region Functions

        /// <summary>
        ///This function returns the System.DateTime of the first day of the current financial year as set up in the accounting properties.
        /// </summary>
        /// <returns>System.DateTime: the first day of the financial year</returns>
        public DateTime StartOfFinancialYear
        {

            get
            {
                // Recomputed on every read from the current CurrentFiscalYear and LastFiscalMonth,
                // so it follows any later change to either property.
                return VALNEVIK.Huxley.Utilities.DateUtility.GetStartOfFinancialYear(CurrentFiscalYear, LastFiscalMonth);
            }
        }
        #endregion


        #region Implementation of IRowVersion

        /// <summary>
        /// The result is computed from RecordID on every read, so ResetEntityId, which zeroes that
        /// field, changes what it reports.
        /// </summary>
        public bool IsNew { get { return RecordID.IsNew(); } }

        /// <summary>
        /// A null ChangeCtr, as on an entity whose ChangeCtr has never been set, yields 0;
        /// otherwise the array is converted to a ulong on every read.
        /// </summary>
        public ulong RowVersion { get { return ChangeCtr?.ToUlong() ?? 0; } }

        /// <summary>
        /// This flag indicates whether the Entity's UID will be generated in the data layer, or if the Entity was supplied with a UID and should be left alone.
        /// Use this flag during import so that existing UIDs are not lost.
        /// </summary>
        public bool UseSuppliedUid { get; set; }

        #endregion

    }
}
