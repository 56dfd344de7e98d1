/*
 * Maps a BankFeedAccount row: an integer key, a row version, optional keys to an Account and a
 * Bank, and text, flag, identifier and date columns describing an external bank account and its
 * registration state. Scalar setters share one pattern: skip equal values, raise PropertyChanging,
 * store, raise PropertyChanged, then call ForceDetectChanges. The two datetime setters first
 * reject values outside the SQL Server datetime range. The private Account and Bank navigation
 * properties load through the lazy loader on read, and on write they copy the target's RealId into
 * AccountId or BankId. The services these paths use live in non-serialized fields set by the proxy
 * constructor or SetServices.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region Auto generated classes for table: BankFeedAccount

    // Primary Key = RecordID

    /// <summary>
    /// HasDefaultValue: False.
    /// </summary>

    [global::System.Serializable, global::System.ComponentModel.DataAnnotations.Schema.Table("BankFeedAccount")]
    public partial class BankFeedAccount : global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
    {
        /// <summary>
        /// One shared arguments object with an empty property name serves every PropertyChanging
        /// call, so handlers learn only that something on this entity is about to change.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        #region Declarations

        /// <summary>
        /// Backs the key. RealId returns it and ResetEntityId zeroes it without going through the
        /// setter.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        /// <summary>
        /// Nullable foreign keys, where null means no linked account or bank. The Account and Bank
        /// setters also write these fields directly, bypassing the public setters and their events.
        /// </summary>
        private Nullable<int> _AccountId;
        private Nullable<int> _BankId;
        private string _TranslatorAccountId;
        private string _BankAccountName;
        private string _BankNumber;
        private string _BankAccountNumber;
        private string _BankAccountType;
        private string _BankCurrencyCode;
        private string _CountryCode;
        private Nullable<bool> _BankAccountFieldPartiallyHeld;
        private string _RegistrationStatus;
        private Nullable<global::System.DateTime> _RegistrationStatusLastUpdate;
        private Nullable<global::System.Guid> _UID;
        /// <summary>
        /// Non-nullable, so a new instance starts at DateTime.MinValue, below the range the
        /// LastModified setter accepts. That start value only persists because assigning an equal
        /// value skips the range check.
        /// </summary>
        private global::System.DateTime _LastModified;
        private bool _IsLinkedAccountAutoCreated;

    /// <summary>
    /// The navigation targets are excluded from serialization. A serialized copy keeps AccountId
    /// and BankId but loses the loaded Account and Bank objects.
    /// </summary>
    [global::System.NonSerialized]
        private global::VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;

    [global::System.NonSerialized]
        private global::VALNEVIK.Huxley.BusinessLayer.Entities.Bank _Bank;

        #endregion

        #region Constructors

        /// <summary>
        /// Clears both navigation fields. The services stay null until the proxy constructor or
        /// SetServices supplies them.
        /// </summary>
        public BankFeedAccount()
        {
            this._Account = null;
            this._Bank = null;
        }
        #endregion

        #region Properties

		/// <summary>
        /// Primary key: True.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: RecordID Type: System.Int32
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Equal values return at once. A different value raises PropertyChanging, is
                // stored, raises PropertyChanged("RecordID"), and then triggers change detection
                // if a service is attached.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: ChangeCtr Type: System.Byte[]
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Byte arrays compare by reference, so a fresh array with identical contents is
                // still treated as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: AccountId Type: System.Nullable<System.Int32>
        /// </summary> 
        [MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
        public Nullable<int> AccountId
        {
            get { return _AccountId; }
            set
            {
                // The nullable comparison is lifted. Null to 7 and 7 to null both count as
                // changes, and null to null does not.
                if (_AccountId != value)
                {
                    SendPropertyChanging();
                    _AccountId = value;
                    SendPropertyChanged("AccountId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankId Type: System.Nullable<System.Int32>
        /// </summary> 
        [MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("BankId")]
        public Nullable<int> BankId
        {
            get { return _BankId; }
            set
            {
                if (_BankId != value)
                {
                    SendPropertyChanging();
                    _BankId = value;
                    SendPropertyChanged("BankId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: TranslatorAccountId Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TranslatorAccountId")]
        public string TranslatorAccountId
        {
            get { return _TranslatorAccountId; }
            set
            {
                // Strings compare by value. The StringLength(255) limit is not checked here, so a
                // longer string is stored as given.
                if (_TranslatorAccountId != value)
                {
                    SendPropertyChanging();
                    _TranslatorAccountId = value;
                    SendPropertyChanged("TranslatorAccountId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankAccountName Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankAccountName")]
        public string BankAccountName
        {
            get { return _BankAccountName; }
            set
            {
                if (_BankAccountName != value)
                {
                    SendPropertyChanging();
                    _BankAccountName = value;
                    SendPropertyChanged("BankAccountName");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankNumber Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankNumber")]
        public string BankNumber
        {
            get { return _BankNumber; }
            set
            {
                if (_BankNumber != value)
                {
                    SendPropertyChanging();
                    _BankNumber = value;
                    SendPropertyChanged("BankNumber");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankAccountNumber Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankAccountNumber")]
        public string BankAccountNumber
        {
            get { return _BankAccountNumber; }
            set
            {
                if (_BankAccountNumber != value)
                {
                    SendPropertyChanging();
                    _BankAccountNumber = value;
                    SendPropertyChanged("BankAccountNumber");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankAccountType Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankAccountType")]
        public string BankAccountType
        {
            get { return _BankAccountType; }
            set
            {
                if (_BankAccountType != value)
                {
                    SendPropertyChanging();
                    _BankAccountType = value;
                    SendPropertyChanged("BankAccountType");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankCurrencyCode Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankCurrencyCode")]
        public string BankCurrencyCode
        {
            get { return _BankCurrencyCode; }
            set
            {
                if (_BankCurrencyCode != value)
                {
                    SendPropertyChanging();
                    _BankCurrencyCode = value;
                    SendPropertyChanged("BankCurrencyCode");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: CountryCode Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(3)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CountryCode")]
        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                // The StringLength(3) limit is not enforced by this setter. A longer code is
                // accepted and stored unchanged.
                if (_CountryCode != value)
                {
                    SendPropertyChanging();
                    _CountryCode = value;
                    SendPropertyChanged("CountryCode");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: BankAccountFieldPartiallyHeld Type: System.Nullable<System.Boolean>
        /// </summary> 
        [MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("BankAccountFieldPartiallyHeld")]
        public Nullable<bool> BankAccountFieldPartiallyHeld
        {
            get { return _BankAccountFieldPartiallyHeld; }
            set
            {
                // Three states count as distinct here: true, false and null. Moving from false to
                // null raises both events.
                if (_BankAccountFieldPartiallyHeld != value)
                {
                    SendPropertyChanging();
                    _BankAccountFieldPartiallyHeld = value;
                    SendPropertyChanged("BankAccountFieldPartiallyHeld");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: RegistrationStatus Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RegistrationStatus")]
        public string RegistrationStatus
        {
            get { return _RegistrationStatus; }
            set
            {
                if (_RegistrationStatus != value)
                {
                    SendPropertyChanging();
                    _RegistrationStatus = value;
                    SendPropertyChanged("RegistrationStatus");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: RegistrationStatusLastUpdate Type: System.Nullable<System.DateTime>
        /// </summary> 
        [MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("RegistrationStatusLastUpdate", TypeName="datetime")]
        public Nullable<global::System.DateTime> RegistrationStatusLastUpdate
        {
            get { return _RegistrationStatusLastUpdate; }
            set
            {
                if (_RegistrationStatusLastUpdate != value)
                {
                    // A null value skips the range check and clears the date. A non-null value
                    // must lie between SqlDateTime.MinValue and SqlDateTime.MaxValue, which
                    // matches the datetime column type named above. For example, a value in the
                    // year 1700 fails the test.
                    if (value != null && (value.Value < (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue))
                    {
                        // The throw happens before SendPropertyChanging, so on a rejected date the
                        // field keeps its old value and no events or change detection occur.
                        throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _RegistrationStatusLastUpdate = value;
                    SendPropertyChanged("RegistrationStatusLastUpdate");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: UID Type: System.Nullable<System.Guid>
        /// </summary> 
        [MappedAttribute]
        [global::System.ComponentModel.DataAnnotations.Schema.Column("UID")]
        public Nullable<global::System.Guid> UID
        {
            get { return _UID; }
            set
            {
                // Nullable Guid compare by value. Null to a Guid, or one Guid to a different one,
                // raises both events.
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged("UID");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: LastModified Type: System.DateTime
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName="datetime")]
        public global::System.DateTime LastModified
        {
            get { return _LastModified; }
            set
            {
                if (_LastModified != value)
                {                    
                    // The same range test as RegistrationStatusLastUpdate, but with no null case.
                    // Assigning DateTime.MinValue to an entity whose LastModified is already set
                    // throws, because year 1 is below the SqlDateTime minimum.
                    if (value < (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        // Raised before any event, so a failed assignment leaves the entity and
                        // its listeners untouched.
                        throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: IsLinkedAccountAutoCreated Type: System.Boolean
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsLinkedAccountAutoCreated")]
        public bool IsLinkedAccountAutoCreated
        {
            get { return _IsLinkedAccountAutoCreated; }
            set
            {
                if (_IsLinkedAccountAutoCreated != value)
                {
                    SendPropertyChanging();
                    _IsLinkedAccountAutoCreated = value;
                    SendPropertyChanged("IsLinkedAccountAutoCreated");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Virtual values, loadable at a later time.
        /// </summary>
    [MappedAttribute]
        private global::VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
        {
            get
            {
                // Asks the EF Core lazy loader to load the navigation named "Account". That string
                // must match this property's name. Without a loader the getter returns the field
                // as it is, which can be null even when AccountId holds a key.
                _LazyLoader?.Load(this, "Account");
                // The load invoker receives the current field value after loading and before it is
                // returned.
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }
            set 
            {
                // PropertyChanged for Account fires before _AccountId is rewritten. A handler
                // reading AccountId at that moment still sees the old key.
                if (_Account != value)
                {
                    this.SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    if (value != null)
                    {
                        // Writes the key field directly, so no AccountId events are raised. The
                        // key becomes whatever the target reports as its RealId.
                        _AccountId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the navigation sets the key to null. Assigning AccountId
                        // directly does not touch _Account, so only this setter keeps both in
                        // step.
                        _AccountId = default (Nullable<int>);
                    }
                    ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

    [MappedAttribute]
        private global::VALNEVIK.Huxley.BusinessLayer.Entities.Bank Bank
        {
            get
            {
                // Same load sequence as Account, with the navigation name "Bank", which must match
                // the property name.
                _LazyLoader?.Load(this, "Bank");
                _LoadInvoker?.Invoke(_Bank);
                return _Bank;
            }
            set 
            {
                // Same order as the Account setter. PropertyChanged("Bank") is raised before
                // BankId is updated.
                if (_Bank != value)
                {
                    this.SendPropertyChanging();
                    _Bank = value;
                    SendPropertyChanged("Bank");
                    if (value != null)
                    {
                        // Bank.RealId returns its _RecordID. Linking a Bank with RecordID 12 sets
                        // BankId to 12, and linking a Bank whose RecordID is still 0 sets BankId
                        // to 0 rather than null.
                        _BankId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching the bank resets the key to null without raising BankId events.
                        _BankId = default (Nullable<int>);
                    }
                    ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }				
        #endregion


        #region INotifyPropertyChanging and INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        [field: global::System.NonSerialized]
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// Occurs when a property value has changed.
        /// </summary>
        [field: global::System.NonSerialized]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanging event.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Handlers run before the new value is stored, so the getter still returns the old
            // value inside them.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            // A new arguments object carrying the property name is created for each change, unlike
            // the shared changing arguments.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// Reads the key field without events. Navigation setters on other entities copy this value
		/// into their foreign keys.
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId { get { return _RecordID; } }

        #endregion

        #region EF.Core Integrations

        /// <summary>
        /// The lazy loader and load invoker are used only by the Account and Bank getters. They are
        /// not serialized, so a deserialized copy reads its navigation fields without loading.
        /// </summary>
        [global::System.NonSerialized]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		/// <summary>
		/// The proxy constructor does not set this field. Only SetServices fills it, so a
		/// proxy-built instance runs no change detection until then.
		/// </summary>
		[global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
        /// Constructor for Entity framework proxy.
		/// https://docs.microsoft.com/en-us/ef/core/querying/related-data?tabs=lazy-load#requirements-for-proxy-generation
        /// </summary>
		public BankFeedAccount(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{ _LazyLoader = lazyLoader; _LoadInvoker = loadInvoker; }

		/// <summary>
		/// Each service is filled only if still null, and its factory is invoked only in that case.
		/// Services from the proxy constructor are kept, and repeated calls have no effect once all
		/// three are set.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.SetServices(
			System.Func<global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, 
			System.Func<global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker> loadInvoker,
			System.Func<global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{ 
			if (_LazyLoader == null) _LazyLoader = lazyLoader();
			if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
			if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
		}

		/// <summary>
		/// After this call the navigation getters return their fields unchanged and setters only
		/// raise events.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
			{ _LazyLoader = null; _LoadInvoker = null; _ForceDetectChanges = null; }

		/// <summary>
		/// Called at the end of every setter, including the navigation setters. It does nothing
		/// when no service is attached.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
			{ if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges(); }

		/// <summary>
		/// Zeroes the key without using the RecordID setter, so no events fire and change detection
		/// is not triggered.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
			{ _RecordID = 0;}

		#endregion
    }
	#endregion

}
