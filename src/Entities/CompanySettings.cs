/*
 * Holds one row of the CompanySettings table as an entity that raises change notifications and
 * supports lazy loading of related records. Every public column property follows the same setter
 * path: compare with the stored value, raise PropertyChanging, assign, raise PropertyChanged with
 * the property name, then ask the injected change-detection service to run. Date and decimal
 * setters first check the value against the SQL column range and throw HuxleyDataException before
 * anything changes. Seven private navigation properties load related Account, PaymentMethod and
 * Card records on read and copy the assigned record's id into a paired id field on write. A nested
 * CurrencyFormatImpl exposes the CurrencyFormat* columns through ICurrencyFormat; it keeps no
 * values of its own and reads and writes them on the parent.
 */
using System;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	 /// <summary>
	 /// Marked Serializable for binary serialization, so every field not flagged NonSerialized
	 /// travels with it. That includes the column values, the ids and LocalCurrencyFormat, but not
	 /// the navigation objects, the lazy-loading services or the event handlers. The Table
	 /// attribute maps the class to the CompanySettings table. Column attributes on each property
	 /// give the column names. Where a column name differs in case from its property, the attribute
	 /// decides the mapping.
	 /// </summary>
	 [global::System.Serializable]
	[Table("CompanySettings")]
	public class CompanySettings : BusinessObject, IBusinessEntity, IEntityServices, ISAPICompanySettings
	{
		#region Ctor
		
		/// <summary>
		/// Called when object is created.
		/// </summary>
		private void OnCreated()
		{
            // Builds the currency view once per instance and passes this entity to it. Its getters
            // and setters then work directly on this entity's CurrencyFormat* properties, with no
            // copy taken. The property has a private setter and this is its only assignment, so
            // the view object stays the same for the entity's lifetime.
            LocalCurrencyFormat = new CurrencyFormatImpl(this);

            // Subscribes the entity's own handler to its own PropertyChanged event. Every
            // SendPropertyChanged call in this class therefore reaches OnPropertyChangedEvent, as
            // well as any outside listeners. Those include the calls from the navigation setters
            // and the ones reached through CurrencyFormatImpl.
            PropertyChanged += OnPropertyChangedEvent;
		}

        /// <summary>
        /// All three constructors chain to this one. The services constructor and the copy
        /// constructor both start here. So every instance gets its currency view and its
        /// PropertyChanged subscription before any other setup runs.
        /// </summary>
        public CompanySettings()
        {
            // The navigations start empty. Until they are loaded or assigned, only the paired id
            // fields describe the related records.
            _Account = null;
            _DefaultCustomerAccountRecord = null;
            _PaymentMethod = null;
            _Card = null;
            _DefaultSupplierAccountRecord = null;
            _DefaultSupplierPaymentMethodRecord = null;
            _SuperPaymentAccountRecord = null;
            // Runs last, after the navigation fields are set. The event subscription is therefore
            // in place before a caller can change any property.
            OnCreated();
        }
		
		#endregion

		#region Properties
		
				/// <summary>
				/// A single shared instance is used for every PropertyChanging raise, so no
				/// argument object is allocated per change. Unlike the changed event, the changing
				/// event therefore never names which property is about to change.
				/// </summary>
				private static PropertyChangingEventArgs emptyChangingEventArgs =
					new PropertyChangingEventArgs(String.Empty);
#pragma warning disable CS0414
				/// <summary>
				/// Backing field for the key. It is written through the RecordID setter, and
				/// ResetEntityId writes it directly to 0.
				/// </summary>
				private int _RecordID;
#pragma warning restore CS0414
#pragma warning disable CS0414
				/// <summary>
				/// Backing field for the Timestamp column. It is exposed as ChangeCtr and compared
				/// by array reference in its setter.
				/// </summary>
				private byte[] _ChangeCtr;
#pragma warning restore CS0414
				/// <summary>
				/// Plain flag columns. Their setters do no validation beyond the equality guard.
				/// </summary>
				private bool _CoInfo;
				private bool _GLLinks;
				private bool _GLBalances;
				private bool _ARLinks;
				private bool _ARBalances;
				private bool _APLinks;
				private bool _APBalances;
				private bool _IBoxPacking;
				private bool _IBoxUnpacked;
				private bool _Purge13;
				private bool _UsedTransAssist;
				private bool _PurgeInvoice13;
				private bool _PurgePurchase13;
				private bool _PurgeInvDetail13;
				private bool _PurgePurchDetail13;
				private string _OscId;
				private string _BackupDirName;
				/// <summary>
				/// Last-number counters for journals, invoices, slips, receipts and payments. This
				/// class only stores them. Their setters accept any int, including zero and
				/// negative values, and nothing here increments them.
				/// </summary>
				private int _LastGeneralJournalNumber;
				private int _LastSalesJournalNumber;
				private int _LastPurchJournalNumber;
				private int _LastCashDispNumber;
				private int _LastCashReceiptNumber;
				private int _LastInventoryJournalNumber;
				private int _LastSaleInvoiceNumber;
				private int _LastPurchInvoiceNumber;
				/// <summary>
				/// Nullable dates that map to datetime columns. Their setters reject non-null
				/// values outside the SqlDateTime range.
				/// </summary>
				private DateTime? _PurgeDate;
				private DateTime? _LastBackupDate;
				private bool _NeedTALExport;
				private byte[] _BusinessWeek;
				private int _LastSlipNumber;
				private DateTime? _LastVerificationDate;
				private int _LastReceiptNumber;
				/// <summary>
				/// Nullable id columns. Several of them are also written by the navigation setters
				/// below, which copy the assigned record's RealId or null into them.
				/// </summary>
				private int? _DefaultSalespersonRecordId;
				private int? _DefaultCustomerAccountRecordId;
				private int? _DefaultSupplierAccountRecordId;
				/// <summary>
				/// Money-like values. Their setters require them to fit a SQL decimal of precision
				/// 19 and scale 6.
				/// </summary>
				private decimal _DefaultCustomerBillingRate;
				private decimal _DefaultSupplierBillingRate;
				private decimal _DefaultSupplierCostPerHour;
				private short _DefaultSaleLayout;
				private short _DefaultPurchaseLayout;
				private int _AOEntityId;
				private int? _AOAccountantId;
				private int? _DefaultCustomerPaymentMethodRecordId;
				private int? _DefaultSupplierPaymentMethodRecordId;
				private int _LastPaymentNumber;
				private DateTime? _PurgeSalesDate;
				private DateTime? _PurgePurchasesDate;
				private DateTime? _PurgeSaleDetailsDate;
				private DateTime? _PurgePurchaseDetailsDate;
				private int? _SuperPaymentAccountRecordId;
				private int _OSCConnectionId;
				private int? _ACHPaymentAccountRecordId;
				private short _NumberCurrentIBoxConnections;
				/// <summary>
				/// Storage for the currency format. CurrencyFormatImpl reads and writes these
				/// fields through the public properties. The two *Internal ints carry enum values.
				/// </summary>
				private string _CurrencyFormatCode;
				private string _CurrencyFormatName;
				private string _CurrencyFormatSymbol;
				private int _CurrencyFormatPositionOfCurrencySymbolInternal;
				private int _CurrencyFormatNegativeNumberFormatInternal;
				private string _CurrencyFormatDecimalSymbol;
				private bool _CurrencyFormatDisplayLeadingZeros;
				private int _CurrencyFormatNumberOfDigitsAfterDecimal;
				private string _CurrencyFormatDigitGroupingSymbol;
				private int _CurrencyFormatNumberOfDigitsInGroup;
				private bool _BackupTemplate;
				private bool _DisplayFormFilter;
				private bool _DisableProcessPayrollWarning;
				private string _GeneralAccountingPrefix;
				private string _CashReceiptPrefix;
				private string _InventoryPrefix;
				private bool _Lock13;
				/// <summary>
				/// One flag per weekday, each mapped to its own column. They are stored separately
				/// from the BusinessWeek byte array, and neither is derived from the other here.
				/// </summary>
				private bool _IsSundayBusinessDay;
				private bool _IsMondayBusinessDay;
				private bool _IsTuesdayBusinessDay;
				private bool _IsWednesdayBusinessDay;
				private bool _IsThursdayBusinessDay;
				private bool _IsFridayBusinessDay;
				private bool _IsSaturdayBusinessDay;
				private string _BankFeedTranslatorId;
				private long? _BankFeedLastBalanceId;
				private DateTime? _BankFeedLastRequest;
				private bool _RegisteredForSuper;
				private int _SuperStatus;
				private int _SuperServiceStatus;
				private DateTime? _SmartBillsLastRequest;
				private bool _ExcludeARLForms;
#pragma warning disable 0169
        /// <summary>
        /// Loaded navigation objects are excluded from binary serialization. A deserialized copy
        /// keeps the id fields but has these navigations unset.
        /// </summary>
        [NonSerialized]
				private Account _Account;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private Account _DefaultCustomerAccountRecord;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private PaymentMethod _PaymentMethod;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private Card _Card;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private Account _DefaultSupplierAccountRecord;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private PaymentMethod _DefaultSupplierPaymentMethodRecord;
#pragma warning restore 0169
#pragma warning disable 0169
        [NonSerialized]
				private Account _SuperPaymentAccountRecord;
#pragma warning restore 0169
	
		#endregion
		
		#region Lazy Loading Support
		
		/// <summary>
		/// Services used by the navigation getters and by ForceDetectChanges. They are
		/// NonSerialized, so a deserialized instance has none until SetServices supplies them.
		/// Every use of them checks for null first.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		
		/// <summary>
		/// Runs the parameterless constructor first, so the currency view and the event
		/// subscription exist before the two services are stored. No change-detection service is
		/// passed here. That one comes only through SetServices.
		/// </summary>
		public CompanySettings(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		#endregion

		#region Event Handlers (PropertyChanging and PropertyChanged)
		
		/// <summary>
		/// The field: target puts NonSerialized on the compiler-generated delegate field.
		/// Subscribers are therefore not written out with the entity.
		/// </summary>
		[field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
		
		
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		

		/// <summary>
		/// Raises PropertyChanging with the shared empty-name arguments. It does nothing when there
		/// are no subscribers. Setters call it before assigning, so listeners still see the old
		/// value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging.Invoke(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new PropertyChangedEventArgs for each raise, carrying the property name passed
		/// in. The name strings in the setters must match the property names for listeners that
		/// filter by name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// Fills in only the services that are still null. A loader or invoker already passed
        /// through the constructor is kept, and its factory is not invoked. A factory whose field
        /// is unset must be non-null, because it is invoked without a check.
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
		/// Removes all three services. After this, navigation getters return only what is already
		/// in their backing fields, and ForceDetectChanges becomes a no-op until SetServices runs
		/// again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		
		/// <summary>
		/// Forwards to the change-detection service when one is set, and otherwise does nothing.
		/// Every column setter and navigation setter calls this after raising PropertyChanged.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}
		
		/// <summary>
		/// Writes the backing field directly instead of going through the RecordID setter.
		/// Resetting the id to 0 therefore raises no PropertyChanging or PropertyChanged events and
		/// requests no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		
		/// <summary>
		/// Returns the RecordID property, so it reads the same key that RealId reports. Both read 0
		/// after ResetEntityId.
		/// </summary>
		public override int Id
		{
			get {return RecordID;}
		}

        /// <summary>
        /// Reports this entity's key. Other entities' navigation setters read RealId from the value
        /// assigned to them, in the same way this class reads it from Account, PaymentMethod and
        /// Card.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return RecordID; }
        }

        #endregion
		
		#region Properties

    /// <summary>
    /// Primary key column. Assigning the same value is a no-op. Assigning a different value raises
    /// both events and requests change detection, like every other column setter.
    /// </summary>
    [Mapped]
    [Key]
		[Column("RecordID")]
              public int RecordID 
        { 
    			
            get { return _RecordID; } 
    	
						
						set
						{
                // The guard means assigning the current value raises no events and requests no
                // change detection. For example, setting RecordID to 5 when it already holds 5
                // does nothing.
                if (_RecordID != value)
                {
                    // The changing event fires before the assignment, so handlers can still read
                    // the old value.
                    SendPropertyChanging();
                    _RecordID = value;
                    // Change detection is requested only after listeners have heard about the new
                    // value, so both paths see the same state.
                    SendPropertyChanged("RecordID"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 
				
    /// <summary>
    /// Timestamp column, used as the concurrency token for this row.
    /// </summary>
    [Mapped]
    [Timestamp]
		[Column("ChangeCtr")]
              public byte[] ChangeCtr 
        { 
    			
            get { return _ChangeCtr; } 
    	
						
						set
						{
                // Byte arrays compare by reference here. A new array with identical bytes still
                // counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// From here on, the flag setters use the plain guard-and-notify pattern with no validation.
    /// </summary>
    [Mapped]
		[Column("CoInfo")]
              public bool CoInfo 
        { 
    			
            get { return _CoInfo; } 
    	
						
						set
						{
                if (_CoInfo != value)
                {
                    SendPropertyChanging();
                    _CoInfo = value;
                    SendPropertyChanged("CoInfo"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("GLLinks")]
              public bool GLLinks 
        { 
    			
            get { return _GLLinks; } 
    	
						
						set
						{
                if (_GLLinks != value)
                {
                    SendPropertyChanging();
                    _GLLinks = value;
                    SendPropertyChanged("GLLinks"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("GLBalances")]
              public bool GLBalances 
        { 
    			
            get { return _GLBalances; } 
    	
						
						set
						{
                if (_GLBalances != value)
                {
                    SendPropertyChanging();
                    _GLBalances = value;
                    SendPropertyChanged("GLBalances"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("ARLinks")]
              public bool ARLinks 
        { 
    			
            get { return _ARLinks; } 
    	
						
						set
						{
                if (_ARLinks != value)
                {
                    SendPropertyChanging();
                    _ARLinks = value;
                    SendPropertyChanged("ARLinks"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("ARBalances")]
              public bool ARBalances 
        { 
    			
            get { return _ARBalances; } 
    	
						
						set
						{
                if (_ARBalances != value)
                {
                    SendPropertyChanging();
                    _ARBalances = value;
                    SendPropertyChanged("ARBalances"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("APLinks")]
              public bool APLinks 
        { 
    			
            get { return _APLinks; } 
    	
						
						set
						{
                if (_APLinks != value)
                {
                    SendPropertyChanging();
                    _APLinks = value;
                    SendPropertyChanged("APLinks"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("APBalances")]
              public bool APBalances 
        { 
    			
            get { return _APBalances; } 
    	
						
						set
						{
                if (_APBalances != value)
                {
                    SendPropertyChanging();
                    _APBalances = value;
                    SendPropertyChanged("APBalances"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("IBoxPacking")]
              public bool IBoxPacking 
        { 
    			
            get { return _IBoxPacking; } 
    	
						
						set
						{
                if (_IBoxPacking != value)
                {
                    SendPropertyChanging();
                    _IBoxPacking = value;
                    SendPropertyChanged("IBoxPacking"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("IBoxUnpacked")]
              public bool IBoxUnpacked 
        { 
    			
            get { return _IBoxUnpacked; } 
    	
						
						set
						{
                if (_IBoxUnpacked != value)
                {
                    SendPropertyChanging();
                    _IBoxUnpacked = value;
                    SendPropertyChanged("IBoxUnpacked"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Flag column; its setter uses the same plain pattern.
    /// </summary>
    [Mapped]
		[Column("Purge13")]
              public bool Purge13 
        { 
    			
            get { return _Purge13; } 
    	
						
						set
						{
                if (_Purge13 != value)
                {
                    SendPropertyChanging();
                    _Purge13 = value;
                    SendPropertyChanged("Purge13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("UsedTransAssist")]
              public bool UsedTransAssist 
        { 
    			
            get { return _UsedTransAssist; } 
    	
						
						set
						{
                if (_UsedTransAssist != value)
                {
                    SendPropertyChanging();
                    _UsedTransAssist = value;
                    SendPropertyChanged("UsedTransAssist"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgeInvoice13")]
              public bool PurgeInvoice13 
        { 
    			
            get { return _PurgeInvoice13; } 
    	
						
						set
						{
                if (_PurgeInvoice13 != value)
                {
                    SendPropertyChanging();
                    _PurgeInvoice13 = value;
                    SendPropertyChanged("PurgeInvoice13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgePurchase13")]
              public bool PurgePurchase13 
        { 
    			
            get { return _PurgePurchase13; } 
    	
						
						set
						{
                if (_PurgePurchase13 != value)
                {
                    SendPropertyChanging();
                    _PurgePurchase13 = value;
                    SendPropertyChanged("PurgePurchase13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgeInvDetail13")]
              public bool PurgeInvDetail13 
        { 
    			
            get { return _PurgeInvDetail13; } 
    	
						
						set
						{
                if (_PurgeInvDetail13 != value)
                {
                    SendPropertyChanging();
                    _PurgeInvDetail13 = value;
                    SendPropertyChanged("PurgeInvDetail13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgePurchDetail13")]
              public bool PurgePurchDetail13 
        { 
    			
            get { return _PurgePurchDetail13; } 
    	
						
						set
						{
                if (_PurgePurchDetail13 != value)
                {
                    SendPropertyChanging();
                    _PurgePurchDetail13 = value;
                    SendPropertyChanged("PurgePurchDetail13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// StringLength(256) is a data annotation and the setter does not enforce it. A longer string
    /// is stored here and raises events, and length is checked only where annotations are
    /// evaluated.
    /// </summary>
    [Mapped]
    [StringLength(256)]
		[Column("OscId")]
              public string OscId 
        { 
    			
            get { return _OscId; } 
    	
						
						set
						{
                // String inequality compares contents, so assigning an equal but separate string
                // is a no-op. Null and the empty string count as different values.
                if (_OscId != value)
                {
                    SendPropertyChanging();
                    _OscId = value;
                    SendPropertyChanged("OscId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(256)]
		[Column("BackupDirName")]
              public string BackupDirName 
        { 
    			
            get { return _BackupDirName; } 
    	
						
						set
						{
                if (_BackupDirName != value)
                {
                    SendPropertyChanging();
                    _BackupDirName = value;
                    SendPropertyChanged("BackupDirName"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// This counter and the ones after it are stored as plain ints. No check for zero, negative
    /// values or overflow happens in this setter.
    /// </summary>
    [Mapped]
		[Column("LastGeneralJournalNumber")]
              public int LastGeneralJournalNumber 
        { 
    			
            get { return _LastGeneralJournalNumber; } 
    	
						
						set
						{
                if (_LastGeneralJournalNumber != value)
                {
                    SendPropertyChanging();
                    _LastGeneralJournalNumber = value;
                    SendPropertyChanged("LastGeneralJournalNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastSalesJournalNumber")]
              public int LastSalesJournalNumber 
        { 
    			
            get { return _LastSalesJournalNumber; } 
    	
						
						set
						{
                if (_LastSalesJournalNumber != value)
                {
                    SendPropertyChanging();
                    _LastSalesJournalNumber = value;
                    SendPropertyChanged("LastSalesJournalNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastPurchJournalNumber")]
              public int LastPurchJournalNumber 
        { 
    			
            get { return _LastPurchJournalNumber; } 
    	
						
						set
						{
                if (_LastPurchJournalNumber != value)
                {
                    SendPropertyChanging();
                    _LastPurchJournalNumber = value;
                    SendPropertyChanged("LastPurchJournalNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastCashDispNumber")]
              public int LastCashDispNumber 
        { 
    			
            get { return _LastCashDispNumber; } 
    	
						
						set
						{
                if (_LastCashDispNumber != value)
                {
                    SendPropertyChanging();
                    _LastCashDispNumber = value;
                    SendPropertyChanged("LastCashDispNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastCashReceiptNumber")]
              public int LastCashReceiptNumber 
        { 
    			
            get { return _LastCashReceiptNumber; } 
    	
						
						set
						{
                if (_LastCashReceiptNumber != value)
                {
                    SendPropertyChanging();
                    _LastCashReceiptNumber = value;
                    SendPropertyChanged("LastCashReceiptNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastInventoryJournalNumber")]
              public int LastInventoryJournalNumber 
        { 
    			
            get { return _LastInventoryJournalNumber; } 
    	
						
						set
						{
                if (_LastInventoryJournalNumber != value)
                {
                    SendPropertyChanging();
                    _LastInventoryJournalNumber = value;
                    SendPropertyChanged("LastInventoryJournalNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastSaleInvoiceNumber")]
              public int LastSaleInvoiceNumber 
        { 
    			
            get { return _LastSaleInvoiceNumber; } 
    	
						
						set
						{
                if (_LastSaleInvoiceNumber != value)
                {
                    SendPropertyChanging();
                    _LastSaleInvoiceNumber = value;
                    SendPropertyChanged("LastSaleInvoiceNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastPurchInvoiceNumber")]
              public int LastPurchInvoiceNumber 
        { 
    			
            get { return _LastPurchInvoiceNumber; } 
    	
						
						set
						{
                if (_LastPurchInvoiceNumber != value)
                {
                    SendPropertyChanging();
                    _LastPurchInvoiceNumber = value;
                    SendPropertyChanged("LastPurchInvoiceNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Maps to a SQL datetime column through TypeName.
    /// </summary>
    [Mapped]
		[Column("PurgeDate", TypeName="datetime")]
              public DateTime? PurgeDate 
        { 
    			
            get { return _PurgeDate; } 
    	
						
						set
						{
					// The equality check comes before the range check, so assigning the value
					// already stored never throws and raises nothing.
					if (_PurgeDate != value)
					{
                // Null skips validation and is stored as a legal value. For example, new
                // DateTime(1700, 1, 1) is below SqlDateTime.MinValue, so it throws
                // HuxleyDataException with the value attached. In that case the field is untouched
                // and no event fires.
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                // Reached only when the date is null or in range, so a rejected value never
                // triggers the changing event.
                SendPropertyChanging();
                    _PurgeDate = value;
                    SendPropertyChanged("PurgeDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Same range rule as PurgeDate: null is accepted, and a non-null date before 1753 or after
    /// 9999 throws before any event is raised.
    /// </summary>
    [Mapped]
		[Column("LastBackupDate", TypeName="datetime")]
              public DateTime? LastBackupDate 
        { 
    			
            get { return _LastBackupDate; } 
    	
						
						set
						{
					if (_LastBackupDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _LastBackupDate = value;
                    SendPropertyChanged("LastBackupDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("NeedTALExport")]
              public bool NeedTALExport 
        { 
    			
            get { return _NeedTALExport; } 
    	
						
						set
						{
                if (_NeedTALExport != value)
                {
                    SendPropertyChanging();
                    _NeedTALExport = value;
                    SendPropertyChanged("NeedTALExport"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Its guard compares by reference, like ChangeCtr. Replacing the array with an equal copy
    /// still raises events. Changing bytes inside the existing array goes through no setter at all,
    /// so it raises nothing.
    /// </summary>
    [Mapped]
		[Column("BusinessWeek")]
              public byte[] BusinessWeek 
        { 
    			
            get { return _BusinessWeek; } 
    	
						
						set
						{
                if (_BusinessWeek != value)
                {
                    SendPropertyChanging();
                    _BusinessWeek = value;
                    SendPropertyChanged("BusinessWeek"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastSlipNumber")]
              public int LastSlipNumber 
        { 
    			
            get { return _LastSlipNumber; } 
    	
						
						set
						{
                if (_LastSlipNumber != value)
                {
                    SendPropertyChanging();
                    _LastSlipNumber = value;
                    SendPropertyChanged("LastSlipNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Another validated datetime column. It follows the compare, range-check, notify order shown
    /// for PurgeDate.
    /// </summary>
    [Mapped]
		[Column("LastVerificationDate", TypeName="datetime")]
              public DateTime? LastVerificationDate 
        { 
    			
            get { return _LastVerificationDate; } 
    	
						
						set
						{
					if (_LastVerificationDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _LastVerificationDate = value;
                    SendPropertyChanged("LastVerificationDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastReceiptNumber")]
              public int LastReceiptNumber 
        { 
    			
            get { return _LastReceiptNumber; } 
    	
						
						set
						{
                if (_LastReceiptNumber != value)
                {
                    SendPropertyChanging();
                    _LastReceiptNumber = value;
                    SendPropertyChanged("LastReceiptNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Id column that the Card navigation setter also writes. Assigning a Card copies its RealId
    /// here, and assigning null clears it.
    /// </summary>
    [Mapped]
		[Column("DefaultSalespersonRecordId")]
              public int? DefaultSalespersonRecordId 
        { 
    			
            get { return _DefaultSalespersonRecordId; } 
    	
						
						set
						{
                // Nullable comparison is lifted: null and 0 are different, so changing from null
                // to 0 raises events.
                if (_DefaultSalespersonRecordId != value)
                {
                    SendPropertyChanging();
                    _DefaultSalespersonRecordId = value;
                    SendPropertyChanged("DefaultSalespersonRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Also written by the DefaultCustomerAccountRecord navigation setter. When the navigation is
    /// assigned, that write skips this setter and its events.
    /// </summary>
    [Mapped]
		[Column("DefaultCustomerAccountRecordId")]
              public int? DefaultCustomerAccountRecordId 
        { 
    			
            get { return _DefaultCustomerAccountRecordId; } 
    	
						
						set
						{
                if (_DefaultCustomerAccountRecordId != value)
                {
                    SendPropertyChanging();
                    _DefaultCustomerAccountRecordId = value;
                    SendPropertyChanged("DefaultCustomerAccountRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Also written by the DefaultSupplierAccountRecord navigation setter, which assigns the field
    /// directly.
    /// </summary>
    [Mapped]
		[Column("DefaultSupplierAccountRecordId")]
              public int? DefaultSupplierAccountRecordId 
        { 
    			
            get { return _DefaultSupplierAccountRecordId; } 
    	
						
						set
						{
                if (_DefaultSupplierAccountRecordId != value)
                {
                    SendPropertyChanging();
                    _DefaultSupplierAccountRecordId = value;
                    SendPropertyChanged("DefaultSupplierAccountRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Validated against decimal(19,6) before it is stored.
    /// </summary>
    [Mapped]
		[Column("DefaultCustomerBillingRate")]
              public decimal DefaultCustomerBillingRate 
        { 
    			
            get { return _DefaultCustomerBillingRate; } 
    	
						
						set
						{
                if (_DefaultCustomerBillingRate != value)
                {
				// The converted result is discarded, so the field keeps the value exactly as
				// passed. Only whether the conversion succeeds matters. A value with 13 integer
				// digits, such as 1234567890123.5, fits. A value with 14 integer digits needs
				// precision 20 and fails.
				try
				{
					// (19,6) - 19 total digits (no zero pad) and 6 after the decimal
                    SqlDecimal.ConvertToPrecScale((SqlDecimal)value, 19, 6);
      			} 
				catch (Exception ex)
				{ 
					// Any failure from the conversion is wrapped as an InvalidData
					// HuxleyDataException, with the original exception attached. It is thrown
					// before any event or assignment, so the old rate stays.
					throw new HuxleyDataException(ExceptionCodes.InvalidData, ex); 
				}
                    // Reached only after the precision check passes.
                    SendPropertyChanging();
                    _DefaultCustomerBillingRate = value;
                    SendPropertyChanged("DefaultCustomerBillingRate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Same decimal(19,6) check and wrapping as the customer billing rate. An out-of-range value
    /// leaves the stored rate unchanged.
    /// </summary>
    [Mapped]
		[Column("DefaultSupplierBillingRate")]
              public decimal DefaultSupplierBillingRate 
        { 
    			
            get { return _DefaultSupplierBillingRate; } 
    	
						
						set
						{
                if (_DefaultSupplierBillingRate != value)
                {
				try
				{
					// (19,6) - 19 total digits (no zero pad) and 6 after the decimal
                    SqlDecimal.ConvertToPrecScale((SqlDecimal)value, 19, 6);
      			} 
				catch (Exception ex)
				{ 
					throw new HuxleyDataException(ExceptionCodes.InvalidData, ex); 
				}
                    SendPropertyChanging();
                    _DefaultSupplierBillingRate = value;
                    SendPropertyChanged("DefaultSupplierBillingRate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Same decimal(19,6) check. The check runs only when the value differs from the one stored.
    /// </summary>
    [Mapped]
		[Column("DefaultSupplierCostPerHour")]
              public decimal DefaultSupplierCostPerHour 
        { 
    			
            get { return _DefaultSupplierCostPerHour; } 
    	
						
						set
						{
                if (_DefaultSupplierCostPerHour != value)
                {
				try
				{
					// (19,6) - 19 total digits (no zero pad) and 6 after the decimal
                    SqlDecimal.ConvertToPrecScale((SqlDecimal)value, 19, 6);
      			} 
				catch (Exception ex)
				{ 
					throw new HuxleyDataException(ExceptionCodes.InvalidData, ex); 
				}
                    SendPropertyChanging();
                    _DefaultSupplierCostPerHour = value;
                    SendPropertyChanged("DefaultSupplierCostPerHour"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Stored as a 16-bit integer, so values are limited to the Int16 range by the type alone. No
    /// further validation happens.
    /// </summary>
    [Mapped]
		[Column("DefaultSaleLayout")]
              public Int16 DefaultSaleLayout 
        { 
    			
            get { return _DefaultSaleLayout; } 
    	
						
						set
						{
                if (_DefaultSaleLayout != value)
                {
                    SendPropertyChanging();
                    _DefaultSaleLayout = value;
                    SendPropertyChanged("DefaultSaleLayout"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("DefaultPurchaseLayout")]
              public Int16 DefaultPurchaseLayout 
        { 
    			
            get { return _DefaultPurchaseLayout; } 
    	
						
						set
						{
                if (_DefaultPurchaseLayout != value)
                {
                    SendPropertyChanging();
                    _DefaultPurchaseLayout = value;
                    SendPropertyChanged("DefaultPurchaseLayout"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Non-nullable int, so no "no value" state exists here; the default is 0.
    /// </summary>
    [Mapped]
		[Column("AOEntityId")]
              public int AOEntityId 
        { 
    			
            get { return _AOEntityId; } 
    	
						
						set
						{
                if (_AOEntityId != value)
                {
                    SendPropertyChanging();
                    _AOEntityId = value;
                    SendPropertyChanged("AOEntityId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Nullable id with no navigation property in this class, so only direct assignment changes it.
    /// </summary>
    [Mapped]
		[Column("AOAccountantId")]
              public int? AOAccountantId 
        { 
    			
            get { return _AOAccountantId; } 
    	
						
						set
						{
                if (_AOAccountantId != value)
                {
                    SendPropertyChanging();
                    _AOAccountantId = value;
                    SendPropertyChanged("AOAccountantId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Written by the PaymentMethod navigation setter as well as through this property.
    /// </summary>
    [Mapped]
		[Column("DefaultCustomerPaymentMethodRecordId")]
              public int? DefaultCustomerPaymentMethodRecordId 
        { 
    			
            get { return _DefaultCustomerPaymentMethodRecordId; } 
    	
						
						set
						{
                if (_DefaultCustomerPaymentMethodRecordId != value)
                {
                    SendPropertyChanging();
                    _DefaultCustomerPaymentMethodRecordId = value;
                    SendPropertyChanged("DefaultCustomerPaymentMethodRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Written by the DefaultSupplierPaymentMethodRecord navigation setter as well as through this
    /// property.
    /// </summary>
    [Mapped]
		[Column("DefaultSupplierPaymentMethodRecordId")]
              public int? DefaultSupplierPaymentMethodRecordId 
        { 
    			
            get { return _DefaultSupplierPaymentMethodRecordId; } 
    	
						
						set
						{
                if (_DefaultSupplierPaymentMethodRecordId != value)
                {
                    SendPropertyChanging();
                    _DefaultSupplierPaymentMethodRecordId = value;
                    SendPropertyChanged("DefaultSupplierPaymentMethodRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("LastPaymentNumber")]
              public int LastPaymentNumber 
        { 
    			
            get { return _LastPaymentNumber; } 
    	
						
						set
						{
                if (_LastPaymentNumber != value)
                {
                    SendPropertyChanging();
                    _LastPaymentNumber = value;
                    SendPropertyChanged("LastPaymentNumber"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// This date and the next three use the same datetime range check. Each can be cleared by
    /// assigning null.
    /// </summary>
    [Mapped]
		[Column("PurgeSalesDate", TypeName="datetime")]
              public DateTime? PurgeSalesDate 
        { 
    			
            get { return _PurgeSalesDate; } 
    	
						
						set
						{
					if (_PurgeSalesDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _PurgeSalesDate = value;
                    SendPropertyChanged("PurgeSalesDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgePurchasesDate", TypeName="datetime")]
              public DateTime? PurgePurchasesDate 
        { 
    			
            get { return _PurgePurchasesDate; } 
    	
						
						set
						{
					if (_PurgePurchasesDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _PurgePurchasesDate = value;
                    SendPropertyChanged("PurgePurchasesDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgeSaleDetailsDate", TypeName="datetime")]
              public DateTime? PurgeSaleDetailsDate 
        { 
    			
            get { return _PurgeSaleDetailsDate; } 
    	
						
						set
						{
					if (_PurgeSaleDetailsDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _PurgeSaleDetailsDate = value;
                    SendPropertyChanged("PurgeSaleDetailsDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("PurgePurchaseDetailsDate", TypeName="datetime")]
              public DateTime? PurgePurchaseDetailsDate 
        { 
    			
            get { return _PurgePurchaseDetailsDate; } 
    	
						
						set
						{
					if (_PurgePurchaseDetailsDate != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _PurgePurchaseDetailsDate = value;
                    SendPropertyChanged("PurgePurchaseDetailsDate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Written by the SuperPaymentAccountRecord navigation setter as well as through this property.
    /// </summary>
    [Mapped]
		[Column("SuperPaymentAccountRecordId")]
              public int? SuperPaymentAccountRecordId 
        { 
    			
            get { return _SuperPaymentAccountRecordId; } 
    	
						
						set
						{
                if (_SuperPaymentAccountRecordId != value)
                {
                    SendPropertyChanging();
                    _SuperPaymentAccountRecordId = value;
                    SendPropertyChanged("SuperPaymentAccountRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("OSCConnectionId")]
              public int OSCConnectionId 
        { 
    			
            get { return _OSCConnectionId; } 
    	
						
						set
						{
                if (_OSCConnectionId != value)
                {
                    SendPropertyChanging();
                    _OSCConnectionId = value;
                    SendPropertyChanged("OSCConnectionId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Written by the private Account navigation setter, which is the navigation paired with this
    /// id.
    /// </summary>
    [Mapped]
		[Column("ACHPaymentAccountRecordId")]
              public int? ACHPaymentAccountRecordId 
        { 
    			
            get { return _ACHPaymentAccountRecordId; } 
    	
						
						set
						{
                if (_ACHPaymentAccountRecordId != value)
                {
                    SendPropertyChanging();
                    _ACHPaymentAccountRecordId = value;
                    SendPropertyChanged("ACHPaymentAccountRecordId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Int16 counter with no validation beyond the equality guard.
    /// </summary>
    [Mapped]
		[Column("NumberCurrentIBoxConnections")]
              public Int16 NumberCurrentIBoxConnections 
        { 
    			
            get { return _NumberCurrentIBoxConnections; } 
    	
						
						set
						{
                if (_NumberCurrentIBoxConnections != value)
                {
                    SendPropertyChanging();
                    _NumberCurrentIBoxConnections = value;
                    SendPropertyChanged("NumberCurrentIBoxConnections"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Read and written by CurrencyFormatImpl.CurrencyCode. A change made here is seen at once
    /// through LocalCurrencyFormat.
    /// </summary>
    [Mapped]
    [StringLength(3)]
		[Column("CurrencyFormatCode")]
              public string CurrencyFormatCode 
        { 
    			
            get { return _CurrencyFormatCode; } 
    	
						
						set
						{
                if (_CurrencyFormatCode != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatCode = value;
                    SendPropertyChanged("CurrencyFormatCode"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(30)]
		[Column("CurrencyFormatName")]
              public string CurrencyFormatName 
        { 
    			
            get { return _CurrencyFormatName; } 
    	
						
						set
						{
                if (_CurrencyFormatName != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatName = value;
                    SendPropertyChanged("CurrencyFormatName"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(4)]
		[Column("CurrencyFormatSymbol")]
              public string CurrencyFormatSymbol 
        { 
    			
            get { return _CurrencyFormatSymbol; } 
    	
						
						set
						{
                if (_CurrencyFormatSymbol != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatSymbol = value;
                    SendPropertyChanged("CurrencyFormatSymbol"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Stored as int and exposed as CurrencyPositionOfSymbol by CurrencyFormatImpl. Any int is
    /// accepted here, including one outside the enum's defined values.
    /// </summary>
    [Mapped]
		[Column("CurrencyFormatPositionOfCurrencySymbolInternal")]
              public int CurrencyFormatPositionOfCurrencySymbolInternal 
        { 
    			
            get { return _CurrencyFormatPositionOfCurrencySymbolInternal; } 
    	
						
						set
						{
                if (_CurrencyFormatPositionOfCurrencySymbolInternal != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatPositionOfCurrencySymbolInternal = value;
                    SendPropertyChanged("CurrencyFormatPositionOfCurrencySymbolInternal"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Stored as int and exposed as CurrencyNegativeNumberFormat by CurrencyFormatImpl. The setter
    /// does not check the range.
    /// </summary>
    [Mapped]
		[Column("CurrencyFormatNegativeNumberFormatInternal")]
              public int CurrencyFormatNegativeNumberFormatInternal 
        { 
    			
            get { return _CurrencyFormatNegativeNumberFormatInternal; } 
    	
						
						set
						{
                if (_CurrencyFormatNegativeNumberFormatInternal != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatNegativeNumberFormatInternal = value;
                    SendPropertyChanged("CurrencyFormatNegativeNumberFormatInternal"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// StringLength(1) is not enforced by this setter.
    /// </summary>
    [Mapped]
    [StringLength(1)]
		[Column("CurrencyFormatDecimalSymbol")]
              public string CurrencyFormatDecimalSymbol 
        { 
    			
            get { return _CurrencyFormatDecimalSymbol; } 
    	
						
						set
						{
                if (_CurrencyFormatDecimalSymbol != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatDecimalSymbol = value;
                    SendPropertyChanged("CurrencyFormatDecimalSymbol"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("CurrencyFormatDisplayLeadingZeros")]
              public bool CurrencyFormatDisplayLeadingZeros 
        { 
    			
            get { return _CurrencyFormatDisplayLeadingZeros; } 
    	
						
						set
						{
                if (_CurrencyFormatDisplayLeadingZeros != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatDisplayLeadingZeros = value;
                    SendPropertyChanged("CurrencyFormatDisplayLeadingZeros"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("CurrencyFormatNumberOfDigitsAfterDecimal")]
              public int CurrencyFormatNumberOfDigitsAfterDecimal 
        { 
    			
            get { return _CurrencyFormatNumberOfDigitsAfterDecimal; } 
    	
						
						set
						{
                if (_CurrencyFormatNumberOfDigitsAfterDecimal != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatNumberOfDigitsAfterDecimal = value;
                    SendPropertyChanged("CurrencyFormatNumberOfDigitsAfterDecimal"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(1)]
		[Column("CurrencyFormatDigitGroupingSymbol")]
              public string CurrencyFormatDigitGroupingSymbol 
        { 
    			
            get { return _CurrencyFormatDigitGroupingSymbol; } 
    	
						
						set
						{
                if (_CurrencyFormatDigitGroupingSymbol != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatDigitGroupingSymbol = value;
                    SendPropertyChanged("CurrencyFormatDigitGroupingSymbol"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Non-nullable here, while CurrencyFormatImpl exposes it as int?. The view's getter therefore
    /// never returns null.
    /// </summary>
    [Mapped]
		[Column("CurrencyFormatNumberOfDigitsInGroup")]
              public int CurrencyFormatNumberOfDigitsInGroup 
        { 
    			
            get { return _CurrencyFormatNumberOfDigitsInGroup; } 
    	
						
						set
						{
                if (_CurrencyFormatNumberOfDigitsInGroup != value)
                {
                    SendPropertyChanging();
                    _CurrencyFormatNumberOfDigitsInGroup = value;
                    SendPropertyChanged("CurrencyFormatNumberOfDigitsInGroup"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("BackupTemplate")]
              public bool BackupTemplate 
        { 
    			
            get { return _BackupTemplate; } 
    	
						
						set
						{
                if (_BackupTemplate != value)
                {
                    SendPropertyChanging();
                    _BackupTemplate = value;
                    SendPropertyChanged("BackupTemplate"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("DisplayFormFilter")]
              public bool DisplayFormFilter 
        { 
    			
            get { return _DisplayFormFilter; } 
    	
						
						set
						{
                if (_DisplayFormFilter != value)
                {
                    SendPropertyChanging();
                    _DisplayFormFilter = value;
                    SendPropertyChanged("DisplayFormFilter"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("DisableProcessPayrollWarning")]
              public bool DisableProcessPayrollWarning 
        { 
    			
            get { return _DisableProcessPayrollWarning; } 
    	
						
						set
						{
                if (_DisableProcessPayrollWarning != value)
                {
                    SendPropertyChanging();
                    _DisableProcessPayrollWarning = value;
                    SendPropertyChanged("DisableProcessPayrollWarning"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// This prefix and the next two carry StringLength(2). The setters themselves accept strings of
    /// any length.
    /// </summary>
    [Mapped]
    [StringLength(2)]
		[Column("GeneralAccountingPrefix")]
              public string GeneralAccountingPrefix 
        { 
    			
            get { return _GeneralAccountingPrefix; } 
    	
						
						set
						{
                if (_GeneralAccountingPrefix != value)
                {
                    SendPropertyChanging();
                    _GeneralAccountingPrefix = value;
                    SendPropertyChanged("GeneralAccountingPrefix"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(2)]
		[Column("CashReceiptPrefix")]
              public string CashReceiptPrefix 
        { 
    			
            get { return _CashReceiptPrefix; } 
    	
						
						set
						{
                if (_CashReceiptPrefix != value)
                {
                    SendPropertyChanging();
                    _CashReceiptPrefix = value;
                    SendPropertyChanged("CashReceiptPrefix"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
    [StringLength(2)]
		[Column("InventoryPrefix")]
              public string InventoryPrefix 
        { 
    			
            get { return _InventoryPrefix; } 
    	
						
						set
						{
                if (_InventoryPrefix != value)
                {
                    SendPropertyChanging();
                    _InventoryPrefix = value;
                    SendPropertyChanged("InventoryPrefix"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("Lock13")]
              public bool Lock13 
        { 
    			
            get { return _Lock13; } 
    	
						
						set
						{
                if (_Lock13 != value)
                {
                    SendPropertyChanging();
                    _Lock13 = value;
                    SendPropertyChanged("Lock13"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// The column name starts with a lowercase "is", while the property and the event name use
    /// "Is". The Column attribute handles the mapping.
    /// </summary>
    [Mapped]
		[Column("isSundayBusinessDay")]
              public bool IsSundayBusinessDay 
        { 
    			
            get { return _IsSundayBusinessDay; } 
    	
						
						set
						{
                if (_IsSundayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsSundayBusinessDay = value;
                    SendPropertyChanged("IsSundayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isMondayBusinessDay")]
              public bool IsMondayBusinessDay 
        { 
    			
            get { return _IsMondayBusinessDay; } 
    	
						
						set
						{
                if (_IsMondayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsMondayBusinessDay = value;
                    SendPropertyChanged("IsMondayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isTuesdayBusinessDay")]
              public bool IsTuesdayBusinessDay 
        { 
    			
            get { return _IsTuesdayBusinessDay; } 
    	
						
						set
						{
                if (_IsTuesdayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsTuesdayBusinessDay = value;
                    SendPropertyChanged("IsTuesdayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isWednesdayBusinessDay")]
              public bool IsWednesdayBusinessDay 
        { 
    			
            get { return _IsWednesdayBusinessDay; } 
    	
						
						set
						{
                if (_IsWednesdayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsWednesdayBusinessDay = value;
                    SendPropertyChanged("IsWednesdayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isThursdayBusinessDay")]
              public bool IsThursdayBusinessDay 
        { 
    			
            get { return _IsThursdayBusinessDay; } 
    	
						
						set
						{
                if (_IsThursdayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsThursdayBusinessDay = value;
                    SendPropertyChanged("IsThursdayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isFridayBusinessDay")]
              public bool IsFridayBusinessDay 
        { 
    			
            get { return _IsFridayBusinessDay; } 
    	
						
						set
						{
                if (_IsFridayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsFridayBusinessDay = value;
                    SendPropertyChanged("IsFridayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("isSaturdayBusinessDay")]
              public bool IsSaturdayBusinessDay 
        { 
    			
            get { return _IsSaturdayBusinessDay; } 
    	
						
						set
						{
                if (_IsSaturdayBusinessDay != value)
                {
                    SendPropertyChanging();
                    _IsSaturdayBusinessDay = value;
                    SendPropertyChanged("IsSaturdayBusinessDay"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// StringLength(50) is declared, but the setter does not check length.
    /// </summary>
    [Mapped]
    [StringLength(50)]
		[Column("BankFeedTranslatorId")]
              public string BankFeedTranslatorId 
        { 
    			
            get { return _BankFeedTranslatorId; } 
    	
						
						set
						{
                if (_BankFeedTranslatorId != value)
                {
                    SendPropertyChanging();
                    _BankFeedTranslatorId = value;
                    SendPropertyChanged("BankFeedTranslatorId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Nullable long, so null and 0 are distinct stored values.
    /// </summary>
    [Mapped]
		[Column("BankFeedLastBalanceId")]
              public long? BankFeedLastBalanceId 
        { 
    			
            get { return _BankFeedLastBalanceId; } 
    	
						
						set
						{
                if (_BankFeedLastBalanceId != value)
                {
                    SendPropertyChanging();
                    _BankFeedLastBalanceId = value;
                    SendPropertyChanged("BankFeedLastBalanceId"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// Validated datetime column, with the same compare, range-check, notify order as the other
    /// dates.
    /// </summary>
    [Mapped]
		[Column("BankFeedLastRequest", TypeName="datetime")]
              public DateTime? BankFeedLastRequest 
        { 
    			
            get { return _BankFeedLastRequest; } 
    	
						
						set
						{
					if (_BankFeedLastRequest != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _BankFeedLastRequest = value;
                    SendPropertyChanged("BankFeedLastRequest"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("RegisteredForSuper")]
              public bool RegisteredForSuper 
        { 
    			
            get { return _RegisteredForSuper; } 
    	
						
						set
						{
                if (_RegisteredForSuper != value)
                {
                    SendPropertyChanging();
                    _RegisteredForSuper = value;
                    SendPropertyChanged("RegisteredForSuper"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("SuperStatus")]
              public int SuperStatus 
        { 
    			
            get { return _SuperStatus; } 
    	
						
						set
						{
                if (_SuperStatus != value)
                {
                    SendPropertyChanging();
                    _SuperStatus = value;
                    SendPropertyChanged("SuperStatus"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    [Mapped]
		[Column("SuperServiceStatus")]
              public int SuperServiceStatus 
        { 
    			
            get { return _SuperServiceStatus; } 
    	
						
						set
						{
                if (_SuperServiceStatus != value)
                {
                    SendPropertyChanging();
                    _SuperServiceStatus = value;
                    SendPropertyChanged("SuperServiceStatus"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// The last validated datetime column. Null is accepted, and an out-of-range date throws before
    /// any change.
    /// </summary>
    [Mapped]
		[Column("SmartBillsLastRequest", TypeName="datetime")]
              public DateTime? SmartBillsLastRequest 
        { 
    			
            get { return _SmartBillsLastRequest; } 
    	
						
						set
						{
					if (_SmartBillsLastRequest != value)
					{
                if (value != null && value.HasValue)
                {
                    //SqlDateTime --the smallest value is January 1, 1753 through December 31, 9999
                    if ((value.Value < SqlDateTime.MinValue.Value) || (value.Value > SqlDateTime.MaxValue.Value))
                        throw new HuxleyDataException(ExceptionCodes.InvalidData, "Invalid Date", value); 
                 }
                SendPropertyChanging();
                    _SmartBillsLastRequest = value;
                    SendPropertyChanged("SmartBillsLastRequest"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				} 

    /// <summary>
    /// The last plain flag column, using the same guard-and-notify pattern as the others.
    /// </summary>
    [Mapped]
		[Column("ExcludeARLForms")]
              public bool ExcludeARLForms 
        { 
    			
            get { return _ExcludeARLForms; } 
    	
						
						set
						{
                if (_ExcludeARLForms != value)
                {
                    SendPropertyChanging();
                    _ExcludeARLForms = value;
                    SendPropertyChanged("ExcludeARLForms"); ((IEntityServices)this).ForceDetectChanges();
                }
            }
		
				}


        #endregion
		
		#region Foreign Keys
		
    /// <summary>
    /// Private navigation, marked Mapped so the mapping layer can use it. It is paired with the
    /// ACHPaymentAccountRecordId column.
    /// </summary>
    [Mapped]
        private Account Account
    {
        get
        {
            // The load request is made on every read, not just the first. The string passed is the
            // navigation's own name, so it must be kept in step with the property name.
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "Account");

            // After loading, the invoker receives the backing value. That value may be null when
            // nothing is related or nothing was loaded.
            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_Account);

            return _Account;
        }
        set
        {
            // Uses reference identity, so a different instance of the same account counts as a
            // change. Reassigning the current instance does nothing.
            if (!ReferenceEquals(_Account, value))
            {
                SendPropertyChanging();
                _Account = value;
                SendPropertyChanged("Account");

                // Keeps the id in step with the object. Assigning an account whose RealId is 42
                // stores 42, and assigning null stores null. The field is written directly, so
                // PropertyChanged fires for "Account" only, not for ACHPaymentAccountRecordId.
                if (value != null)
                    _ACHPaymentAccountRecordId = ((IEntityServices)value).RealId;
                else
                    _ACHPaymentAccountRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with DefaultCustomerAccountRecordId. It uses the same load-on-read and
    /// id-sync pattern as Account.
    /// </summary>
    [Mapped]
        private Account DefaultCustomerAccountRecord
    {
        get
        {
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "DefaultCustomerAccountRecord");

            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_DefaultCustomerAccountRecord);

            return _DefaultCustomerAccountRecord;
        }
        set
        {
            if (!ReferenceEquals(_DefaultCustomerAccountRecord, value))
            {
                SendPropertyChanging();
                _DefaultCustomerAccountRecord = value;
                SendPropertyChanged("DefaultCustomerAccountRecord");

                // Copies the account's RealId into DefaultCustomerAccountRecordId, or null when
                // cleared. Change detection is requested afterwards.
                if (value != null)
                    _DefaultCustomerAccountRecordId = ((IEntityServices)value).RealId;
                else
                    _DefaultCustomerAccountRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with DefaultCustomerPaymentMethodRecordId, despite its shorter name.
    /// </summary>
    [Mapped]
        private PaymentMethod PaymentMethod
    {
        get
        {
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "PaymentMethod");

            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_PaymentMethod);

            return _PaymentMethod;
        }
        set
        {
            if (!ReferenceEquals(_PaymentMethod, value))
            {
                SendPropertyChanging();
                _PaymentMethod = value;
                SendPropertyChanged("PaymentMethod");

                // Writes the customer payment method id, not the supplier one.
                if (value != null)
                    _DefaultCustomerPaymentMethodRecordId = ((IEntityServices)value).RealId;
                else
                    _DefaultCustomerPaymentMethodRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with DefaultSalespersonRecordId. Assigning a Card sets that id from the
    /// card's RealId.
    /// </summary>
    [Mapped]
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
                    _DefaultSalespersonRecordId = ((IEntityServices)value).RealId;
                else
                    _DefaultSalespersonRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with DefaultSupplierAccountRecordId.
    /// </summary>
    [Mapped]
        private Account DefaultSupplierAccountRecord
    {
        get
        {
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "DefaultSupplierAccountRecord");

            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_DefaultSupplierAccountRecord);

            return _DefaultSupplierAccountRecord;
        }
        set
        {
            if (!ReferenceEquals(_DefaultSupplierAccountRecord, value))
            {
                SendPropertyChanging();
                _DefaultSupplierAccountRecord = value;
                SendPropertyChanged("DefaultSupplierAccountRecord");

                if (value != null)
                    _DefaultSupplierAccountRecordId = ((IEntityServices)value).RealId;
                else
                    _DefaultSupplierAccountRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with DefaultSupplierPaymentMethodRecordId.
    /// </summary>
    [Mapped]
        private PaymentMethod DefaultSupplierPaymentMethodRecord
    {
        get
        {
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "DefaultSupplierPaymentMethodRecord");

            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_DefaultSupplierPaymentMethodRecord);

            return _DefaultSupplierPaymentMethodRecord;
        }
        set
        {
            if (!ReferenceEquals(_DefaultSupplierPaymentMethodRecord, value))
            {
                SendPropertyChanging();
                _DefaultSupplierPaymentMethodRecord = value;
                SendPropertyChanged("DefaultSupplierPaymentMethodRecord");

                if (value != null)
                    _DefaultSupplierPaymentMethodRecordId = ((IEntityServices)value).RealId;
                else
                    _DefaultSupplierPaymentMethodRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
    /// <summary>
    /// Navigation paired with SuperPaymentAccountRecordId.
    /// </summary>
    [Mapped]
        private Account SuperPaymentAccountRecord
    {
        get
        {
            if (_LazyLoader != null)
                _LazyLoader.Load(this, "SuperPaymentAccountRecord");

            if (_LoadInvoker != null)
                _LoadInvoker.Invoke(_SuperPaymentAccountRecord);

            return _SuperPaymentAccountRecord;
        }
        set
        {
            if (!ReferenceEquals(_SuperPaymentAccountRecord, value))
            {
                SendPropertyChanging();
                _SuperPaymentAccountRecord = value;
                SendPropertyChanged("SuperPaymentAccountRecord");

                // Clearing the navigation also clears the id to null, so the id column follows the
                // object in both directions.
                if (value != null)
                    _SuperPaymentAccountRecordId = ((IEntityServices)value).RealId;
                else
                    _SuperPaymentAccountRecordId = null;

                ((IEntityServices)this).ForceDetectChanges();
            }
        }
    }
		
		#endregion

        #region Copy

        /// <summary>
        /// Chains to the parameterless constructor first, so the copy gets its own currency view
        /// pointing at itself and its own event subscription. It then copies from the source. No
        /// lazy-loading services are passed to the copy here.
        /// </summary>
        protected CompanySettings(CompanySettings source)
            : this()
        {
            Copy(source);
        }
        /// <summary>
        /// Delegates to the base class's CopyEntity with the source.
        /// </summary>
        protected void Copy(CompanySettings source)
        {
            CopyEntity(source);
        }
        /// <summary>
        /// Returns a new CompanySettings built through the copy constructor, typed as the service
        /// interface.
        /// </summary>
        public ISAPICompanySettings Clone()
        {
            return new CompanySettings(this);
        }

        #endregion

        #region NEW CODE
        /// <summary>
        /// Set only in OnCreated. It reads and writes this entity's CurrencyFormat* properties, so
        /// changes through either path are visible through the other.
        /// </summary>
        public ICurrencyFormat LocalCurrencyFormat { get; private set; }


        /// <summary>
        /// A value object whose state lives entirely on Parent. Equality and hashing read the
        /// parent's current values, so two views over different entities with matching formats
        /// compare as equal.
        /// </summary>
        [global::System.Serializable]
        private class CurrencyFormatImpl : ValueObjectBase<CurrencyFormatImpl>, ICurrencyFormat
        {
            /// <summary>
            /// The entity this view reads from and writes to. It is set once in the constructor.
            /// </summary>
            private CompanySettings Parent { get; set; }

            public CurrencyFormatImpl(CompanySettings parent)
            {
                Parent = parent;
            }

            public string CurrencyCode
            {
                get { return Parent.CurrencyFormatCode; }
                // Writes through the parent's property first, which raises the parent's events and
                // change detection. Only then does it raise this object's own notification, using
                // the interface member name.
                set
                {
                    Parent.CurrencyFormatCode = value;
                    SendObjectPropertyChanged("CurrencyCode");
                }
            }

            public string CurrencyName
            {
                get { return Parent.CurrencyFormatName; }
                set
                {
                    Parent.CurrencyFormatName = value;
                    SendObjectPropertyChanged("CurrencyName");
                }
            }

            public string CurrencySymbol
            {
                get { return Parent.CurrencyFormatSymbol; }
                set
                {
                    Parent.CurrencyFormatSymbol = value;
                    SendObjectPropertyChanged("CurrencySymbol");
                }
            }

            public CurrencyPositionOfSymbol PositionOfCurrencySymbol
            {
                // Casts the stored int without a range check. An int with no matching enum member
                // comes back as that numeric enum value.
                get { return (CurrencyPositionOfSymbol)Parent.CurrencyFormatPositionOfCurrencySymbolInternal; }
                set
                {
                    Parent.CurrencyFormatPositionOfCurrencySymbolInternal = (int)value;
                    SendObjectPropertyChanged("PositionOfCurrencySymbol");
                }
            }

            public CurrencyNegativeNumberFormat NegativeNumberFormat
            {
                get { return (CurrencyNegativeNumberFormat)Parent.CurrencyFormatNegativeNumberFormatInternal; }
                // Stores the enum's underlying int. The parent setter raises events only when that
                // int differs.
                set
                {
                    Parent.CurrencyFormatNegativeNumberFormatInternal = (int)value;
                    SendObjectPropertyChanged("NegativeNumberFormat");
                }
            }

            public string DecimalSymbol
            {
                get { return Parent.CurrencyFormatDecimalSymbol; }
                set
                {
                    Parent.CurrencyFormatDecimalSymbol = value;
                    SendObjectPropertyChanged("DecimalSymbol");
                }
            }

            public bool DisplayLeadingZeros
            {
                get { return Parent.CurrencyFormatDisplayLeadingZeros; }
                set
                {
                    Parent.CurrencyFormatDisplayLeadingZeros = value;
                    SendObjectPropertyChanged("DisplayLeadingZeros");
                }
            }

            public int NumberOfDigitsAfterDecimal
            {
                get { return Parent.CurrencyFormatNumberOfDigitsAfterDecimal; }
                set
                {
                    Parent.CurrencyFormatNumberOfDigitsAfterDecimal = value;
                    SendObjectPropertyChanged("NumberOfDigitsAfterDecimal");
                }
            }

            public string DigitGroupingSymbol
            {
                get { return Parent.CurrencyFormatDigitGroupingSymbol; }
                set
                {
                    Parent.CurrencyFormatDigitGroupingSymbol = value;
                    SendObjectPropertyChanged("DigitGroupingSymbol");
                }
            }

            /// <summary>
            /// Exposed as nullable, but the stored column is a plain int, so the getter always
            /// returns a value.
            /// </summary>
            public int? NumberOfDigitsInGroup
            {
                get { return Parent.CurrencyFormatNumberOfDigitsInGroup; }
                set
                {
                    // Assigning null is ignored: the stored value stays, and no notification is
                    // raised from either object.
                    if (value != null)
                    {
                        Parent.CurrencyFormatNumberOfDigitsInGroup = value.Value;
                        SendObjectPropertyChanged("NumberOfDigitsInGroup");
                    }
                }
            }

            /// <summary>
            /// Compares all ten format members through their getters. The enums are compared as
            /// enums, and NumberOfDigitsInGroup is compared as a lifted int?.
            /// </summary>
            protected override bool ValueEquals(CurrencyFormatImpl other)
            {
                return CurrencyCode == other.CurrencyCode
                       && CurrencyName == other.CurrencyName
                       && CurrencySymbol == other.CurrencySymbol
                       && PositionOfCurrencySymbol == other.PositionOfCurrencySymbol
                       && NegativeNumberFormat == other.NegativeNumberFormat
                       && DecimalSymbol == other.DecimalSymbol
                       && DisplayLeadingZeros == other.DisplayLeadingZeros
                       && NumberOfDigitsAfterDecimal == other.NumberOfDigitsAfterDecimal
                       && DigitGroupingSymbol == other.DigitGroupingSymbol
                       && NumberOfDigitsInGroup == other.NumberOfDigitsInGroup;
            }


            /// <summary>
            /// Includes the same ten members in the same order that ValueEquals compares, so views
            /// that compare equal produce equal hashes. The hash follows the parent's current
            /// values and changes when they change.
            /// </summary>
            protected override int HashCode()
            {
                var hashCode = new Huxley.Utilities.General.HashGenerator();
                hashCode.Include(CurrencyCode);
                hashCode.Include(CurrencyName);
                hashCode.Include(CurrencySymbol);
                hashCode.Include(PositionOfCurrencySymbol);
                hashCode.Include(NegativeNumberFormat);
                hashCode.Include(DecimalSymbol);
                hashCode.Include(DisplayLeadingZeros);
                hashCode.Include(NumberOfDigitsAfterDecimal);
                hashCode.Include(DigitGroupingSymbol);
                hashCode.Include(NumberOfDigitsInGroup);

                // The result comes from the generator after all ten values have been included.
                return hashCode.GetHashCode();
            }
        }
        #endregion
    }
}
