/*
 * Maps a BankFeedCategorySuggestionDismissal row that links one BankFeedTransaction and one
 * Account through required integer keys and stores a UTC datetime. Scalar setters skip equal
 * values, raise PropertyChanging, store, raise PropertyChanged and call ForceDetectChanges.
 * DismissedAtUtc is first checked against the SQL Server datetime range. The public
 * BankFeedTransaction navigation also keeps the transaction's BankFeedCategorySuggestionDismissal
 * collection in step, removing this entity from the old transaction and adding it to the new one.
 * Account only copies the key.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region Auto generated classes for table: BankFeedCategorySuggestionDismissal

    // Primary Key = RecordID

    /// <summary>
    /// HasDefaultValue: False.
    /// </summary>

    [global::System.Serializable, global::System.ComponentModel.DataAnnotations.Schema.Table("BankFeedCategorySuggestionDismissal")]
    public partial class BankFeedCategorySuggestionDismissal : global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
    {
        /// <summary>
        /// Shared by every PropertyChanging call. Its empty property name tells handlers only that
        /// this entity is about to change.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        #region Declarations

        private int _RecordID;
        private byte[] _ChangeCtr;
        /// <summary>
        /// Both foreign keys are non-nullable. Clearing a navigation writes 0 rather than null, so
        /// a detached record reports key 0.
        /// </summary>
        private int _BankFeedTransactionId;
        private int _AccountId;
        private global::System.DateTime _DismissedAtUtc;

        /// <summary>
        /// These navigation fields carry no NonSerialized attribute, so serializing this entity
        /// also serializes the objects they reference.
        /// </summary>
        private global::VALNEVIK.Huxley.BusinessLayer.Entities.BankFeedTransaction _BankFeedTransaction;

        private global::VALNEVIK.Huxley.BusinessLayer.Entities.Account _Account;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with both navigations null and all services unset. Setters then raise events but
        /// call no change detection.
        /// </summary>
        public BankFeedCategorySuggestionDismissal()
        {
            this._BankFeedTransaction = null;
            this._Account = null;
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
                // Equal values return immediately. Otherwise the change raises both events around
                // the store, then asks any attached service to detect changes.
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
                // The comparison is by array reference, so a new array with the same bytes still
                // raises both events.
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
        /// Maps to Physical Column: BankFeedTransactionId Type: System.Int32
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("BankFeedTransactionId")]
        public int BankFeedTransactionId
        {
            get { return _BankFeedTransactionId; }
            set
            {
                if (_BankFeedTransactionId != value)
                {
                    SendPropertyChanging();
                    _BankFeedTransactionId = value;
                    SendPropertyChanged("BankFeedTransactionId");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: AccountId Type: System.Int32
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("AccountId")]
        public int AccountId
        {
            get { return _AccountId; }
            set
            {
                // Assigning the key directly leaves _Account unchanged. Only the Account setter
                // updates both together.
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
        /// Maps to Physical Column: DismissedAtUtc Type: System.DateTime
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("DismissedAtUtc", TypeName="datetime")]
        public global::System.DateTime DismissedAtUtc
        {
            get { return _DismissedAtUtc; }
            set
            {
                if (_DismissedAtUtc != value)
                {                    
                    // Values outside the SqlDateTime range are rejected to fit the datetime
                    // column. For example, a year 1700 value throws, while the current UTC time
                    // passes.
                    if (value < (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (global::System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        // Thrown before SendPropertyChanging, so the old value and listeners are
                        // left untouched.
                        throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _DismissedAtUtc = value;
                    SendPropertyChanged("DismissedAtUtc");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
    /// Virtual values, loadable at a later time.
    /// </summary>
    [MappedAttribute]
        public global::VALNEVIK.Huxley.BusinessLayer.Entities.BankFeedTransaction BankFeedTransaction
        {
            get 
            {
                // Loads the navigation named "BankFeedTransaction" through the EF Core lazy
                // loader, if one is attached, then passes the field to the load invoker before
                // returning it.
                _LazyLoader?.Load(this, "BankFeedTransaction");
                _LoadInvoker?.Invoke(_BankFeedTransaction);
                return _BankFeedTransaction; 
            }
            set 
            {
                // The old target is captured first, because the field is overwritten before the
                // old transaction's collection is updated.
                global::VALNEVIK.Huxley.BusinessLayer.Entities.BankFeedTransaction old = _BankFeedTransaction;
                if (old != value)
                {
                    this.SendPropertyChanging();
                    if (old != null)
                    {
                        // The field is cleared before Remove, so while Remove runs this entity
                        // already reports no transaction.
                        _BankFeedTransaction = null;
                        old.BankFeedCategorySuggestionDismissal.Remove(this);
                    }
                    _BankFeedTransaction = value;
                    if (value != null)
                    {
                        // Add runs after the field is set, so the entity already points at value
                        // when it joins the collection.
                        value.BankFeedCategorySuggestionDismissal.Add(this);
                        // Written directly, so no BankFeedTransactionId events are raised. A
                        // transaction whose RealId is 30 sets the key to 30.
                        _BankFeedTransactionId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching sets the key to 0, because the column is non-nullable.
                        _BankFeedTransactionId = default(int);
                    }
                    // PropertyChanged fires here after the collection and key are updated. The
                    // Account setter below raises it before writing AccountId.
                    SendPropertyChanged("BankFeedTransaction");
                    ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

    [MappedAttribute]
        public global::VALNEVIK.Huxley.BusinessLayer.Entities.Account Account
        {
            get
            {
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }
            set 
            {
                // Only the key is kept in step. Unlike BankFeedTransaction, no collection on the
                // account is updated.
                if (_Account != value)
                {
                    this.SendPropertyChanging();
                    _Account = value;
                    SendPropertyChanged("Account");
                    if (value != null)
                    {
                        _AccountId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the account writes 0, the int default, without raising
                        // AccountId events.
                        _AccountId = default(int);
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
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// Exposes _RecordID without events. This is the value other entities copy into their
		/// foreign keys.
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId { get { return _RecordID; } }

        #endregion

        #region EF.Core Integrations

        [global::System.NonSerialized]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		/// <summary>
		/// Only SetServices fills this field, because the proxy constructor leaves it null.
		/// </summary>
		[global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
        /// Constructor for Entity framework proxy.
		/// https://docs.microsoft.com/en-us/ef/core/querying/related-data?tabs=lazy-load#requirements-for-proxy-generation
        /// </summary>
		public BankFeedCategorySuggestionDismissal(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{ _LazyLoader = lazyLoader; _LoadInvoker = loadInvoker; }

		/// <summary>
		/// Fills only the still-null services, calling each factory only then. A null factory
		/// result leaves the slot open for a later call.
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
		/// Clears all three services. The navigation getters then return their fields without
		/// loading.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
			{ _LazyLoader = null; _LoadInvoker = null; _ForceDetectChanges = null; }

		/// <summary>
		/// Every setter ends here. Without an attached service the call does nothing.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
			{ if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges(); }

		/// <summary>
		/// Sets the key field to 0 directly, so no events fire and ForceDetectChanges is not
		/// called.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
			{ _RecordID = 0;}

		#endregion
    }
	#endregion

}
