using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity mapped to the Currency table. Every mapped setter follows one pattern: it does
    /// nothing when the value is unchanged, validates where needed, raises PropertyChanging, stores
    /// the field, raises PropertyChanged, then asks the attached change detector to look for
    /// changes. Validation failures are rethrown as HuxleyDataException with DatabaseUpdateFailed
    /// before any event fires, so the field keeps its old value.
    /// </summary>
    [Serializable]
    [Table("Currency")]
    public class Currency : BusinessObject, IBusinessEntity, ISAPICurrency
    {
        /// <summary>
        /// One instance is shared by every SendPropertyChanging call, so raising the changing event
        /// allocates nothing and carries no property name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Backing fields for the mapped properties. CreateFromDynamic, OnCreated and ResetEntityId
        /// write them directly, bypassing setter validation, events and change detection.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _Code;
        private string _Name;
        private decimal _ManualExchangeRate;
        private DateTime _ManualExchangeRateLastUpdated;
        private decimal _RetrievedExchangeRate;
        private DateTime _RetrievedExchangeRateLastUpdated;
        private bool _IsActive;

        private Guid? _UID;
        private DateTime _LastModified;

        /// <summary>
        /// The three service references are excluded from serialization, so a deserialized instance
        /// has them null until IEntityServices.SetServices fills them again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Marking the backing delegate field NonSerialized keeps subscribers out of the serialized
        /// graph.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every constructor reaches this through this(), so each new instance gets a fresh UID and
        /// the same "now" value in all three timestamps. The timestamps are assigned to fields, so
        /// the setters' SQL date range check does not run here. Subscribing OnPropertyChangedEvent
        /// means every SendPropertyChanged also reaches that handler.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = _ManualExchangeRateLastUpdated = _RetrievedExchangeRateLastUpdated = DateUtility.NowForServices();
            PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        public Currency()
        {
            OnCreated();
        }

        /// <summary>
        /// Constructor-injected loaders are kept later because SetServices only fills null slots.
        /// _ForceDetectChanges stays null here, so setter calls to ForceDetectChanges do nothing
        /// until SetServices runs.
        /// </summary>
        public Currency(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Arrays compare by reference, so assigning a new array with identical bytes still
                // counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// StringLength(3) is only an attribute for mapping and validation. The setter itself
        /// accepts a string of any length.
        /// </summary>
        [Mapped]
        [StringLength(3)]
        [Column("Code")]
        public string Code
        {
            get { return _Code; }
            set
            {
                if (_Code != value)
                {
                    SendPropertyChanging();
                    _Code = value;
                    SendPropertyChanged("Code");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(50)]
        [Column("Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    SendPropertyChanging();
                    _Name = value;
                    SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ManualExchangeRate")]
        public decimal ManualExchangeRate
        {
            get { return _ManualExchangeRate; }
            set
            {
                if (_ManualExchangeRate != value)
                {
                    // The conversion result is discarded and only its exception matters. Precision
                    // 19 with scale 8 leaves 11 integer digits. For example, 12345678901.5 passes,
                    // while 123456789012 overflows and is rejected. The stored decimal keeps its
                    // full value.
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 8);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DatabaseUpdateFailed, ex);
                    }
                    SendPropertyChanging();
                    _ManualExchangeRate = value;
                    SendPropertyChanged("ManualExchangeRate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ManualExchangeRateLastUpdated", TypeName = "datetime")]
        public DateTime ManualExchangeRateLastUpdated
        {
            get { return _ManualExchangeRateLastUpdated; }
            set
            {
                if (_ManualExchangeRateLastUpdated != value)
                {
                    // The column is SQL datetime, so values outside SqlDateTime's range are
                    // refused. DateTime.MinValue, which is also default(DateTime), is below
                    // SqlDateTime.MinValue and throws here.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DatabaseUpdateFailed, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _ManualExchangeRateLastUpdated = value;
                    SendPropertyChanged("ManualExchangeRateLastUpdated");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("RetrievedExchangeRate")]
        public decimal RetrievedExchangeRate
        {
            get { return _RetrievedExchangeRate; }
            set
            {
                if (_RetrievedExchangeRate != value)
                {
                    try
                    {
                        // Same 19,8 fit check as ManualExchangeRate: more than 11 integer digits
                        // throws before any event is raised.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 8);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DatabaseUpdateFailed, ex);
                    }
                    SendPropertyChanging();
                    _RetrievedExchangeRate = value;
                    SendPropertyChanged("RetrievedExchangeRate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("RetrievedExchangeRateLastUpdated", TypeName = "datetime")]
        public DateTime RetrievedExchangeRateLastUpdated
        {
            get { return _RetrievedExchangeRateLastUpdated; }
            set
            {
                if (_RetrievedExchangeRateLastUpdated != value)
                {
                    // Same SQL datetime range check as ManualExchangeRateLastUpdated.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DatabaseUpdateFailed, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _RetrievedExchangeRateLastUpdated = value;
                    SendPropertyChanged("RetrievedExchangeRateLastUpdated");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsActive")]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                if (_IsActive != value)
                {
                    SendPropertyChanging();
                    _IsActive = value;
                    SendPropertyChanged("IsActive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UID")]
        public Guid? UID
        {
            get { return _UID; }
            set
            {
                // Nullable comparison: null to null is no change, while null to a Guid, or the
                // reverse, is a change.
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public DateTime LastModified
        {
            get { return _LastModified; }
            set
            {
                if (_LastModified != value)
                {
                    // Same SQL datetime range check as the other datetime columns.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DatabaseUpdateFailed, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Reads the field directly, so it matches RecordID without going through the public
        /// property.
        /// </summary>
        int IEntityServices.RealId { get { return _RecordID; } }

        /// <summary>
        /// Raised before the field changes, with the shared empty-named args, so listeners learn
        /// that a change is coming but not which property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new args object carries the property name. OnCreated has already subscribed a handler,
        /// so PropertyChanged is normally not null.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each factory is invoked only when its slot is null, so repeated calls are cheap and
        /// never replace existing services.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this call, setters no longer trigger change detection until SetServices runs
        /// again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Called by every setter after PropertyChanged. It is a no-op when no detector is
        /// attached, for example on a freshly constructed or deserialized instance.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no events fire and change detection is not asked to
            // run.
            _RecordID = 0;
        }

        /// <summary>
        /// Initialises a clone of another Currency.
        /// </summary>
        /// <param name="source">The <see cref="Currency"/> to clone.</param>
        protected Currency(Currency source)
            : this()
        {
            // this() runs first, so the clone starts with its own fresh UID, timestamps and event
            // subscription before CopyEntity copies the source's data.
            CopyEntity(source);
        }

        /// <summary>
        /// Gets the ID of the <see cref="Currency"/> object.
        /// </summary>
        /// <value>The unique ID.</value>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override int Id { get { return RecordID; } }

        /// <summary>
        /// Goes through the protected copy constructor, so the result is a new Currency typed as
        /// the interface.
        /// </summary>
        public ISAPICurrency Clone()
        {
            return new Currency(this);
        }

        /// <summary>
        /// Creates a Currency instance based on a dynamic receptacle of data.
        /// </summary>
        internal static Currency CreateFromDynamic(dynamic currency)
        {
            // The object initializer writes fields directly, so the 19,8 and SQL date range checks
            // are skipped, and no events or change detection occur. The UID generated by OnCreated
            // is overwritten with currency.UID. Member access and conversions are bound at
            // runtime, so a missing member or an incompatible type throws when this runs rather
            // than at compile time.
            return new Currency
            {
                _Code = currency.Code,
                _Name = currency.Name,
                _ManualExchangeRate = currency.ManualExchangeRate,
                _ManualExchangeRateLastUpdated = currency.ManualExchangeRateLastUpdated,
                _RetrievedExchangeRate = currency.RetrievedExchangeRate,
                _RetrievedExchangeRateLastUpdated = currency.RetrievedExchangeRateLastUpdated,
                _ChangeCtr = currency.ChangeCtr,
                _IsActive = currency.IsActive,
                _RecordID = currency.RecordID,
                _UID = currency.UID,
                _LastModified = currency.LastModified
            };
        }

        /// <summary>
        /// Used by the deserialisation process on the WCF service to indicate whether to use a supplied UID.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
    }
}
