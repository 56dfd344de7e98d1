/*
 * Maps one row of the Bank table to an entity with an integer key, a row version kept by the
 * database, a code, a name and an active flag. Every property setter does nothing when the new
 * value equals the stored one. Otherwise it raises PropertyChanging, stores the value, raises
 * PropertyChanged with the property name, and then asks the attached change-detection service, if
 * there is one, to run. The three context services sit in non-serialized fields. The proxy
 * constructor or SetServices fills them and ClearServices empties them, so a detached or
 * deserialized instance behaves as a plain object whose setters only raise events.
 */
using System;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region Auto generated classes for table: Bank

    // Primary Key = RecordID

    /// <summary>
    /// HasDefaultValue: False.
    /// </summary>

    [global::System.Serializable, global::System.ComponentModel.DataAnnotations.Schema.Table("Bank")]
    public partial class Bank : global::VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
    {
        /// <summary>
        /// One shared instance with an empty property name goes to every PropertyChanging handler.
        /// Handlers are therefore not told which property is about to change, and no arguments
        /// object is allocated per change.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        #region Declarations

        /// <summary>
        /// Backs the key. RealId reads it and ResetEntityId writes it directly, bypassing the
        /// setter, so those paths raise no events.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Marked Timestamp below, so Entity Framework treats the column as a concurrency token
        /// that the database fills in.
        /// </summary>
        private byte[] _ChangeCtr;
        private string _Code;
        private string _Name;
        private bool _IsActive;

        #endregion

        #region Constructors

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
                // The guard makes assigning the same value silent. Setting RecordID from 5 to 5
                // raises no events and skips ForceDetectChanges, while 5 to 6 runs all four steps
                // in order.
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
                // Arrays are compared by reference, so assigning a new array with the same bytes
                // still counts as a change and raises both events.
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
        /// Maps to Physical Column: Code Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(10)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Code")]
        public string Code
        {
            get { return _Code; }
            set
            {
                // Strings compare by value, so an equal copy is ignored. The StringLength(10)
                // limit is not checked in this setter, and an eleven-character code is stored as
                // given.
                if (_Code != value)
                {
                    SendPropertyChanging();
                    _Code = value;
                    SendPropertyChanged("Code");
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: Name Type: System.String
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Name")]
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
					((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
				}
            }
        }	/// <summary>
        /// Primary key: False.
        /// HasDefaultValue: False.
        /// Maps to Physical Column: IsActive Type: System.Boolean
        /// </summary>		
        [MappedAttribute]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsActive")]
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
            // Handlers run synchronously before the field is written, so they can still read the
            // old value through the getter.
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
		/// Exposes the key through the interface without raising events. BankFeedAccount.Bank
		/// copies this value into its BankId field.
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId { get { return _RecordID; } }

        #endregion

        #region EF.Core Integrations

        /// <summary>
        /// None of the three service fields is serialized, so after deserialization they stay null
        /// until SetServices runs again.
        /// </summary>
        [global::System.NonSerialized]
        protected global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		[global::System.NonSerialized]
        protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Leaves all services null. Until SetServices is called, setters raise events but
		/// ForceDetectChanges does nothing.
		/// </summary>
		public Bank()
		{
		}

		/// <summary>
        /// Constructor for Entity framework proxy.
		/// https://docs.microsoft.com/en-us/ef/core/querying/related-data?tabs=lazy-load#requirements-for-proxy-generation
        /// </summary>
		public Bank(global::Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
			{ _LazyLoader = lazyLoader; _LoadInvoker = loadInvoker; }

		/// <summary>
		/// Fills only the services that are still null and calls each factory only in that case.
		/// Services given to the proxy constructor therefore survive, and a second call changes
		/// nothing. A factory that returns null leaves that slot open for a later call.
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
		/// Drops all three references together. Afterwards the entity behaves as if built with the
		/// parameterless constructor.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ClearServices()
			{ _LazyLoader = null; _LoadInvoker = null; _ForceDetectChanges = null; }

		/// <summary>
		/// Every property setter ends here. With no service attached the call does nothing, and
		/// changes are then visible only through the events.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()
			{ if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges(); }

		/// <summary>
		/// Writes the key field directly, so a reset from 42 to 0 raises no events and does not
		/// call ForceDetectChanges.
		/// </summary>
		void global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.ResetEntityId()
			{ _RecordID = 0;}

		#endregion
    }
	#endregion

}
