/*
 * Holds one AccountRegister row: one account's Activity and Adjustment amounts for a Year and
 * Month, with a second Activity13Period/Adjustment13Period pair and an optional UnitCount. Each
 * mapped scalar setter compares the new value, checks it against its SQL column, raises
 * PropertyChanging, stores it, raises PropertyChanged and then asks the injected change-detection
 * service to run. Services reach the entity through the two-argument constructor or SetServices,
 * and ClearServices detaches them. The amounts are also exposed as cached register value objects,
 * and PrepareForInsert and PrepareForUpdate copy those registers back into the mapped columns
 * before saving. The Account setter keeps the account's AccountRegister collection and AccountId
 * in step with the reference.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Utilities.Context;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Xml.Serialization;
    using API = VALNEVIK.Huxley.API;

    [Serializable]
    [Table("AccountRegister")]
    public class AccountRegister : Core.BusinessObject, IBusinessEntity, IEntityServices, INotifyPropertyChanging, INotifyPropertyChanged,
        Services.API.Entities.ISAPIAccountRegister,
        API.Entities.IAccountRegister,
        API.Core.IPeriodicValue<API.Services.Entities.AccountRegisterKey>,
        API.Core.ICloneable<Services.API.Entities.ISAPIAccountRegister>,
        API.Entities.IEntityUidSupport
    {

        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _AccountId;
        private int _Year;
        private int _Month;
        private decimal _Activity;
        private decimal _Adjustment;
        private decimal _Activity13Period;
        private decimal _Adjustment13Period;
        private Guid? _UID;
        private DateTime _LastModified;
        private decimal? _UnitCount;
        /// <summary>
        /// One shared args instance is reused for every PropertyChanging raise, so changing
        /// listeners are not told which property is about to change; PropertyChanged gets a new
        /// args object carrying the name.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
        private Account _Account;
        /// <summary>
        /// The three service fields are not serialized, so a deserialized entity has none until
        /// SetServices runs; until then the Account getter does no lazy loading and setters trigger
        /// no change detection.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Built on the first GetKey call and then reused, so later changes to AccountId, Year or
        /// Month do not alter a key that has already been handed out.
        /// </summary>
        private API.Services.Entities.AccountRegisterKey _accountRegisterKey;
        /// <summary>
        /// Both registers stay null until Register or Register13Period is first read, a copy is
        /// made, or the three-argument constructor runs; while null, PrepareForInsertUpdate leaves
        /// the matching columns alone.
        /// </summary>
        private API.ValueObjects.IDecimalRegister _register;
        private API.ValueObjects.IDecimalRegister _register13Period;

        /// <summary>
        /// Reached through this() from every other constructor, so each instance gets a fresh UID,
        /// a current LastModified and its own subscription of OnPropertyChangedEvent to
        /// PropertyChanged.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices();
            this.PropertyChanged += this.OnPropertyChangedEvent;
        }

        public AccountRegister()
        {

            _Account = null;
            OnCreated();
        }

        /// <summary>
        /// Only the lazy loader and load invoker are injected here; _ForceDetectChanges stays null
        /// until SetServices fills it, so setters called before then raise events but request no
        /// change detection.
        /// </summary>
        public AccountRegister(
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
                // The equality guard makes repeated assignment of the same value a no-op: no
                // events are raised and no change detection is requested.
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
                // Arrays are compared by reference, so assigning a new array with the same bytes
                // still counts as a change and raises both events.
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
        [Column("AccountId")]
        public int AccountId
        {
            get
            {
                return _AccountId;
            }
            set
            {
                // Setting AccountId directly does not touch _Account or the cached key, so the
                // navigation reference can point at a different account than this id.
                if ((_AccountId != value))
                {
                    this.SendPropertyChanging();
                    _AccountId = value;
                    this.SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Year")]
        public int Year
        {
            get
            {
                return _Year;
            }
            set
            {
                if ((_Year != value))
                {
                    this.SendPropertyChanging();
                    _Year = value;
                    this.SendPropertyChanged("Year");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Month")]
        public int Month
        {
            get
            {
                return _Month;
            }
            set
            {
                if ((_Month != value))
                {
                    this.SendPropertyChanging();
                    _Month = value;
                    this.SendPropertyChanged("Month");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Activity")]
        public decimal Activity
        {
            get
            {
                return _Activity;
            }
            set
            {
                // Ensure value meets column requirements
                if (_Activity != value)
                {
                    // Precision 19 with scale 6 leaves 13 digits before the point: 1234567890123.5
                    // passes, while 12345678901234 (14 integer digits) makes the conversion throw.
                    // The converted result is discarded, so the field keeps the value exactly as
                    // passed.
                    try
                    {
                        // This will throw an exception if the value is too big
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // Added to get better details when this exception gets trapped upstream
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, e);
                    }

                    // The check runs before SendPropertyChanging, so a rejected value leaves the
                    // field unchanged and no listener is notified.
                    this.SendPropertyChanging();
                    _Activity = value;
                    this.SendPropertyChanged("Activity");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Adjustment")]
        public decimal Adjustment
        {
            get
            {
                return _Adjustment;
            }
            set
            {
                // Ensure value meets column requirements
                if (_Adjustment != value)
                {
                    try
                    {
                        // This will throw an exception if the value is too big
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // Added to get better details when this exception gets trapped upstream
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, e);
                    }

                    this.SendPropertyChanging();
                    _Adjustment = value;
                    this.SendPropertyChanged("Adjustment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Activity13Period")]
        public decimal Activity13Period
        {
            get
            {
                return _Activity13Period;
            }
            set
            {
                // Ensure value meets column requirements
                if (_Activity13Period != value)
                {
                    try
                    {
                        // This will throw an exception if the value is too big
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // Added to get better details when this exception gets trapped upstream
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, e);
                    }

                    this.SendPropertyChanging();
                    _Activity13Period = value;
                    this.SendPropertyChanged("Activity13Period");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Adjustment13Period")]
        public decimal Adjustment13Period
        {
            get
            {
                return _Adjustment13Period;
            }
            set
            {
                // Ensure value meets column requirements
                if (_Adjustment13Period != value)
                {
                    try
                    {
                        // This will throw an exception if the value is too big
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        // Added to get better details when this exception gets trapped upstream
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, e);
                    }

                    this.SendPropertyChanging();
                    _Adjustment13Period = value;
                    this.SendPropertyChanged("Adjustment13Period");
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
                        // default(DateTime) lies below SqlDateTime.MinValue, so assigning an
                        // uninitialized DateTime here throws instead of failing later at the
                        // database.
                        throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, "Invalid Date", value);
                    }

                    this.SendPropertyChanging();
                    _LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UnitCount")]
        public Nullable<decimal> UnitCount
        {
            get
            {
                return _UnitCount;
            }
            set
            {
                if ((_UnitCount != value))
                {
                    // Ensure value meets column requirements
                    if (value != null)
                    {
                        // A null UnitCount skips the precision check, so the column can always be
                        // cleared; non-null values face the same 19,6 limit as the amounts.
                        try
                        {
                            // This will throw an exception if the value is too big
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal((decimal)value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            // Added to get better details when this exception gets trapped upstream
                            throw new API.HuxleyDataException(API.ExceptionCodes.GE_BUSINESS_ENTITY_INVALID, e);
                        }
                    }

                    this.SendPropertyChanging();
                    _UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public Account Account
        {
            get
            {
                // Each read asks the lazy loader to load the navigation and then passes the
                // current value to the load invoker, so the getter may cost a load on every access
                // while services are attached.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Account");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Account);
                }
                return _Account;
            }
            set
            {
                var previousValue = _Account;
                if ((previousValue != value))
                {
                    this.SendPropertyChanging();
                    // The old account is detached first: _Account is cleared before removal so
                    // that, during Remove, this entity no longer refers to the old account.
                    if ((previousValue != null))
                    {
                        _Account = null;
                        previousValue.AccountRegister.Remove(this);
                    }
                    _Account = value;
                    if ((value != null))
                    {
                        // The new account's collection gains this entity, and _AccountId is copied
                        // from the account's RealId without going through the AccountId setter, so
                        // no separate AccountId events fire.
                        value.AccountRegister.Add(this);
                        _AccountId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        // Clearing the reference also zeroes the foreign key field, so a null
                        // Account always leaves AccountId at 0.
                        _AccountId = 0;
                    }
                    this.SendPropertyChanged("Account");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region Entity
        /// <summary>
        /// Returns the raw backing field, so ResetEntityId, which writes the field directly, is
        /// visible here at once.
        /// </summary>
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
                // Raised before every stored change; the single shared args object is passed each
                // time.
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
            // Only empty slots are filled, so services given to the constructor are kept and their
            // factory is never invoked; each factory runs at most once until ClearServices empties
            // the slots again.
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
            // After this the entity is detached: the Account getter stops loading and setters stop
            // requesting change detection, though change events still fire.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // A no-op when no service is attached, which is why setters can call it during
            // construction.
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, skipping change events and change detection, so Id and
            // RealId read 0 afterwards.
            _RecordID = 0;
        }

        #endregion

        public AccountRegister(int accountId, int year, int month)
                : this()
        {
            // These go through the public setters, which raise events; no services exist yet, so
            // no change detection is requested.
            Year = year;
            AccountId = accountId;
            Month = month;
            // Both registers start at zero here rather than being built lazily, which matches the
            // zero amounts of a new row.
            _register = new ValueObjects.DecimalRegisterVO(0, 0);
            _register13Period = new ValueObjects.DecimalRegisterVO(0, 0);
            // A new UID and timestamp are assigned again after this() has already set them in
            // OnCreated.
            _UID = Guid.NewGuid();
            _LastModified = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices();

        }

        public override int Id { get { return RecordID; } }

        public API.Services.Entities.AccountRegisterKey GetKey()
        {
            // Example: for AccountId 5, Year 2, Month 3, the first call builds the key (5, 2, 3)
            // and later calls return that same object.
            return _accountRegisterKey
                    ?? (_accountRegisterKey =
                        new API.Services.Entities.AccountRegisterKey(AccountId, Year, Month));
        }

        /// <summary>
        /// Forwards to the public AccountId property, so interface callers get the same equality
        /// guard, events and change detection.
        /// </summary>
        int Services.API.Entities.ISAPIAccountRegister.AccountId
        {
            get { return AccountId; }
            set { AccountId = value; }
        }


        public API.ValueObjects.IDecimalRegister Register
        {
            // Built from the current Activity and Adjustment on first read and then cached, so
            // later direct changes to those columns are not reflected here, and
            // PrepareForInsertUpdate will copy the register's values back over them.
            get { return _register ?? (_register = new ValueObjects.DecimalRegisterVO(Activity, Adjustment)); }
        }

        public API.ValueObjects.IDecimalRegister Register13Period
        {
            get
            {
                return _register13Period
                        ?? (_register13Period = new ValueObjects.DecimalRegisterVO(Activity13Period, Adjustment13Period));
            }
        }


        protected AccountRegister(AccountRegister source)
            : this()
        {
            Copy(source);
        }

        protected void Copy(AccountRegister other)
        {
            CopyEntity(other);
            // New registers are built from the source's values, which forces the source to build
            // its own registers if it had none; the copy therefore shares no register object with
            // the source.
            _register = new ValueObjects.DecimalRegisterVO(other.Register.Activity.Value, other.Register.Adjustment.Value);
            _register13Period = new ValueObjects.DecimalRegisterVO(other.Register13Period.Activity.Value, other.Register13Period.Adjustment.Value);
        }

        public Services.API.Entities.ISAPIAccountRegister Clone()
        {
            // Goes through the protected copy constructor, which runs this() first, so the clone
            // gets its own OnCreated setup before Copy fills in the source's data.
            return new AccountRegister(this);
        }

        /// <summary>
        /// Both insert and update end in PrepareForInsertUpdate, so edits made through the
        /// registers reach the mapped columns before either kind of save.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForUpdate();
            this.PrepareForInsertUpdate();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            this.PrepareForInsertUpdate();
        }

        private void PrepareForInsertUpdate()
        {
            // Writes go through the property setters, so each register value passes the 19,6 check
            // and raises events only when it differs from the column.
            if (_register != null)
            {
                Activity = _register.Activity.Value;
                Adjustment = _register.Adjustment.Value;
            }
            if (_register13Period != null)
            {
                Activity13Period = _register13Period.Activity.Value;
                Adjustment13Period = _register13Period.Adjustment.Value;
            }
        }

        /// <summary>
        /// This flag indicates whether the Entity's UID will be generated in the data layer, or if the Entity was supplied with a UID and should be left alone.
        /// Use this flag during import so that existing UIDs are not lost.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
    }
}
