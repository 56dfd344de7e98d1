/*
 * Maps the Activity table through Entity Framework Core attributes and keeps change tracking in
 * step with edits. Each mapped setter first checks whether the value differs, then raises
 * PropertyChanging, stores the field, raises PropertyChanged with the property name, and finally
 * asks the injected IForceDetectChanges service to run. The Account and TaxCode navigations are
 * private and are filled on demand through ILazyLoader before being passed to ILoadInvoker.
 * Assigning one of them also writes the matching foreign-key field. The partial class adds a copy
 * constructor used by Clone, tracking references filled by OnLoaded, a delete change list that
 * includes persisted task registers, and enum views over UnitType and RateToUse.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities{
   	using System;
   	using System.Collections;
   	using System.Collections.Generic;
   	using System.Linq;
   	using System.ComponentModel;
   	using System.Data.SqlTypes;
   	using System.Diagnostics.CodeAnalysis;
   	using System.Diagnostics;
   	using System.Xml.Serialization;
   	using System.ServiceModel;
   	using VALNEVIK.Huxley.Utilities.Collections;
   	using Microsoft.EntityFrameworkCore.Infrastructure;
   	using VALNEVIK.Huxley.Utilities.Context;
   	using System.ComponentModel.DataAnnotations;
   	using Microsoft.EntityFrameworkCore;
   	using System.ComponentModel.DataAnnotations.Schema;
   	using VALNEVIK.Huxley.API.Core;
   	using VALNEVIK.Huxley.API.Entities;
   	using VALNEVIK.Huxley.Services.API.TimeBilling;
   	using VALNEVIK.Huxley.API;
   	using VALNEVIK.Huxley.API.Entities.TimeBilling;
   	using VALNEVIK.Huxley.BusinessLayer.API.Core;
   	using VALNEVIK.Huxley.BusinessLayer.Core;
   	using VALNEVIK.Huxley.Utilities;
   	using VALNEVIK.Huxley.Utilities.General;
   	/// <summary>
	/// Class representing the Activity entity.
	/// </summary>
	[Serializable]
	[Table("Activity")]
    	public partial class Activity : BusinessObject, IBusinessEntity
		, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIActivity, ILoadable, ILoadExecutor
	{
		/// <summary>
		/// Raises the event indicating a property value is <see langword="about"/> to be changed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscribers the event field is null, so this check keeps the call from
			// throwing. The shared static empty args carry no property name, so handlers cannot
			// tell which property is about to change.
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raises the event indicating a property value has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				// Unlike the changing event, a new args object is built on every call so it can
				// carry the name passed in by the setter.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Executes when created.
		/// </summary>
		private void OnCreated()
		{
			// Subscribes OnPropertyChangedEvent to this instance's own PropertyChanged event, so
			// every setter that raises PropertyChanged also runs that handler.
			PropertyChanged += OnPropertyChangedEvent;
		}

		/// <summary>
		/// Initializes a new clean instance of <see cref="Activity" /> class.
		/// </summary>
		public Activity()
		{
			_Account = null;
			_TaxCode = null;
			// A new instance gets an empty NotifyingHashSet owned by this entity rather than null,
			// so callers can add registers before anything is loaded.
			_TimeBillingTaskRegisters = new NotifyingHashSet<TimeBillingTaskRegisters>(this);
			OnCreated();
		}

		/// <summary>
		/// Initializes a new clean instance of <see cref="Activity" /> class, providing the LazyLoader and LoadInvoker services.
		/// </summary>
		public Activity(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// The chained this() runs first, so defaults and the event subscription exist before
			// the services are stored. _ForceDetectChanges stays null here, so setters skip the
			// detect-changes call until SetServices supplies it.
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		#region Private Fields
		/// <summary>Private Field for Property <see cref="RecordID" />.</summary>
		private int _RecordID = default(int);
		private byte[] _ChangeCtr = default(byte[]);
		private string _Identifier = default(string);
		private string _Name = default(string);
		private string _Description = default(string);
		private bool _IsVisible = true;
		private bool _UseDescriptionOnSales = false;
		private bool _Chargeable = true;
		/// <summary>
		/// Rate starts at zero rather than null, so a new activity has a value even if none is set.
		/// </summary>
		private Nullable<decimal> _Rate = decimal.Zero;
		private Nullable<int> _IncomeAccountId = default(Nullable<int>);
		private Nullable<int> _SoldTaxCodeId = default(Nullable<int>);
		/// <summary>
		/// UnitType starts at 1. ActivityUnitType maps only a null UnitType to Minutes, so a new
		/// instance never takes that fallback.
		/// </summary>
		private Nullable<int> _UnitType = 1;
		private string _UnitDescription = default(string);
		private int _RateToUse = 0;
		/// <summary>
		/// Each construction draws a fresh Guid, and that includes the this() call inside the copy
		/// constructor.
		/// </summary>
		private Nullable<Guid> _UID = System.Guid.NewGuid();
		/// <summary>
		/// LastModified is stamped once at construction and changes only when the setter is called.
		/// </summary>
		private DateTime _LastModified = DateUtility.NowForServices();
		[NonSerialized]
		private Account _Account;
		[NonSerialized]
		private TaxCode _TaxCode;
		private ICollection<TimeBillingTaskRegisters> _TimeBillingTaskRegisters;
		/// <summary>
		/// An empty <see cref="PropertyChangingEventArgs" />, to be used with <see cref="PropertyChanging" />.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		#endregion
		#region Services Fields
		/// <summary>Service field required for lazy-loading entities, including the entities contained in any relationships</summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		/// <summary>Service field which hooks into the data context, to provide post-processing after entities are loaded.</summary>
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		/// <summary>Service field used to force DetectChanges behaviour dependent on the container.</summary>
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion

		#region  Define Events for Property Changes 
		/// <summary>Occurs when a property value is <see langword="about"/> to be changed.</summary>
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>Occurs when a property value has changed.</summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Define Properties 
		/// <summary>The RecordID property.</summary>
		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
    		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				// The guard means that assigning the current value raises no events and triggers
				// no detect-changes call.
				if ((_RecordID != value))
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The ChangeCtr property.</summary>
		[MappedAttribute()]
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
				// Arrays are compared by reference, so a new array holding the same bytes still
				// counts as a change and raises both events.
				if ((_ChangeCtr != value))
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Identifier property.</summary>
		[MappedAttribute()]
		[StringLength(30)]
		[Column("Identifier")]
    		public string Identifier
		{
			get
			{
				return _Identifier;
			}
			set
			{
				// String != compares text, so assigning an equal string held in a different
				// instance is treated as no change.
				if ((_Identifier != value))
				{
					SendPropertyChanging();
					_Identifier = value;
					SendPropertyChanged("Identifier");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Name property.</summary>
		[MappedAttribute()]
		[StringLength(30)]
		[Column("Name")]
    		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				if ((_Name != value))
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Description property.</summary>
		[MappedAttribute()]
		[StringLength(255)]
		[Column("Description")]
    		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if ((_Description != value))
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The IsVisible property.</summary>
		[MappedAttribute()]
		[Column("IsVisible")]
    		public bool IsVisible
		{
			get
			{
				return _IsVisible;
			}
			set
			{
				if ((_IsVisible != value))
				{
					SendPropertyChanging();
					_IsVisible = value;
					SendPropertyChanged("IsVisible");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The UseDescriptionOnSales property.</summary>
		[MappedAttribute()]
		[Column("UseDescriptionOnSales")]
    		public bool UseDescriptionOnSales
		{
			get
			{
				return _UseDescriptionOnSales;
			}
			set
			{
				if ((_UseDescriptionOnSales != value))
				{
					SendPropertyChanging();
					_UseDescriptionOnSales = value;
					SendPropertyChanged("UseDescriptionOnSales");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Chargeable property.</summary>
		[MappedAttribute()]
		[Column("Chargeable")]
    		public bool Chargeable
		{
			get
			{
				return _Chargeable;
			}
			set
			{
				if ((_Chargeable != value))
				{
					SendPropertyChanging();
					_Chargeable = value;
					SendPropertyChanged("Chargeable");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Rate property.</summary>
		[MappedAttribute()]
		[Column("Rate")]
    		public Nullable<decimal> Rate
		{
			get
			{
				return _Rate;
			}
			set
			{
				Nullable<decimal> __value = value;
				// Values count as equal only if both values and both HasValue flags match. For
				// example, going from null to 0 gives 0 == 0 for the values but false == true for
				// HasValue, so it is treated as a change.
				if (((_Rate.GetValueOrDefault() == __value.GetValueOrDefault()) 
							&& (_Rate.HasValue == __value.HasValue)) == false)
				{
					if ((value.HasValue == true))
					{
						try
						{
							// This call only checks that the value fits decimal(19,6), which
							// allows 13 digits before the point. A value such as 12345678901234
							// has 14 such digits, so SqlDecimal throws, and the exception is
							// wrapped as InvalidFormat_Decimal. The converted result is discarded,
							// and the original value is what gets stored.
							SqlDecimal.ConvertToPrecScale( new SqlDecimal(value.Value), 19, 6);
						}
						catch (Exception ex)
						{
							throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.InvalidFormat_Decimal, ex);
						}
					}
					// Validation runs before any event is raised, so a rejected Rate leaves the
					// field unchanged and notifies no one.
					SendPropertyChanging();
					_Rate = value;
					SendPropertyChanged("Rate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The IncomeAccountId property.</summary>
		[MappedAttribute()]
		[Column("IncomeAccountId")]
    		public Nullable<int> IncomeAccountId
		{
			get
			{
				return _IncomeAccountId;
			}
			set
			{
				Nullable<int> __value = value;
				if (((_IncomeAccountId.GetValueOrDefault() == __value.GetValueOrDefault()) 
							&& (_IncomeAccountId.HasValue == __value.HasValue)) == false)
				{
					SendPropertyChanging();
					_IncomeAccountId = value;
					SendPropertyChanged("IncomeAccountId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The SoldTaxCodeId property.</summary>
		[MappedAttribute()]
		[Column("SoldTaxCodeId")]
    		public Nullable<int> SoldTaxCodeId
		{
			get
			{
				return _SoldTaxCodeId;
			}
			set
			{
				Nullable<int> __value = value;
				if (((_SoldTaxCodeId.GetValueOrDefault() == __value.GetValueOrDefault()) 
							&& (_SoldTaxCodeId.HasValue == __value.HasValue)) == false)
				{
					SendPropertyChanging();
					_SoldTaxCodeId = value;
					SendPropertyChanged("SoldTaxCodeId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The UnitType property.</summary>
		[MappedAttribute()]
		[Column("UnitType")]
    		public Nullable<int> UnitType
		{
			get
			{
				return _UnitType;
			}
			set
			{
				Nullable<int> __value = value;
				if (((_UnitType.GetValueOrDefault() == __value.GetValueOrDefault()) 
							&& (_UnitType.HasValue == __value.HasValue)) == false)
				{
					SendPropertyChanging();
					_UnitType = value;
					SendPropertyChanged("UnitType");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The UnitDescription property.</summary>
		[MappedAttribute()]
		[StringLength(5)]
		[Column("UnitDescription")]
    		public string UnitDescription
		{
			get
			{
				return _UnitDescription;
			}
			set
			{
				if ((_UnitDescription != value))
				{
					SendPropertyChanging();
					_UnitDescription = value;
					SendPropertyChanged("UnitDescription");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The RateToUse property.</summary>
		[MappedAttribute()]
		[Column("RateToUse")]
    		public int RateToUse
		{
			get
			{
				return _RateToUse;
			}
			set
			{
				if ((_RateToUse != value))
				{
					SendPropertyChanging();
					_RateToUse = value;
					SendPropertyChanged("RateToUse");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The UID property.</summary>
		[MappedAttribute()]
		[Column("UID")]
    		public Nullable<Guid> UID
		{
			get
			{
				return _UID;
			}
			set
			{
				// The lifted != on Nullable<Guid> treats two nulls as equal and a null against any
				// Guid as different.
				if (( _UID != value ))
				{
					SendPropertyChanging();
					_UID = value;
					SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The LastModified property.</summary>
		[MappedAttribute()]
		[Column("LastModified", TypeName="datetime")]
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
					// Values outside the SQL Server datetime range are rejected before any event
					// is raised. For example, default(DateTime), which is year 1, would throw
					// here.
					if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.InvalidFormat_Decimal, "Invalid Date", value);
					}
					SendPropertyChanging();
					_LastModified = value;
					SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The Account property.</summary>
		[MappedAttribute()]
		private Account Account
		{
			get
			{
				// Load runs first so that _Account is populated before ILoadInvoker sees it. The
				// invoker can still receive null if no account is linked.
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "Account");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._Account);
				}
				return this._Account;
			}
			set
			{
				// A reference comparison decides whether anything changes, so assigning the same
				// Account instance does nothing.
				if ((this._Account != value))
				{
					SendPropertyChanging();
					this._Account = value;
					SendPropertyChanged("Account");
					if ((value != null))
					{
						// The foreign key is written straight to the field, bypassing the
						// IncomeAccountId setter. Only an "Account" PropertyChanged is raised, and
						// no separate IncomeAccountId change events fire.
						_IncomeAccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation also clears the foreign key, so the two fields
						// cannot point at different records through this setter.
						_IncomeAccountId = default(Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The TaxCode property.</summary>
		[MappedAttribute()]
		private TaxCode TaxCode
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "TaxCode");
				}
				if (this._LoadInvoker != null)
				{
					this._LoadInvoker.Invoke(this._TaxCode);
				}
				return this._TaxCode;
			}
			set
			{
				if ((this._TaxCode != value))
				{
					SendPropertyChanging();
					this._TaxCode = value;
					SendPropertyChanged("TaxCode");
					if ((value != null))
					{
						// The same pattern as Account, here keeping SoldTaxCodeId in step with the
						// linked tax code's RealId.
						_SoldTaxCodeId = ((IEntityServices)value).RealId;
					}
					else
					{
						_SoldTaxCodeId = default(Nullable<int>);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>The TimeBillingTaskRegisters property.</summary>
		[MappedAttribute()]
		public ICollection<TimeBillingTaskRegisters> TimeBillingTaskRegisters
		{
			get
			{
				if (this._LazyLoader != null)
				{
					this._LazyLoader.Load(this, "TimeBillingTaskRegisters");
				}
				if (this._LoadInvoker != null)
				{
					// The whole collection is handed to the invoker, not each element.
					this._LoadInvoker.Invoke(_TimeBillingTaskRegisters);
				}
				return _TimeBillingTaskRegisters;
			}
			set
			{
				// This setter has no equality guard and raises no property events. Any collection
				// is accepted, but only a NotifyingHashSet gets this entity's services injected
				// into it.
				_TimeBillingTaskRegisters = value;
				if (value is NotifyingHashSet<TimeBillingTaskRegisters>)
				{
					((NotifyingHashSet<TimeBillingTaskRegisters>)value).InjectEntityServices(this);
				}
				((IEntityServices) this).ForceDetectChanges();
			}
		}
		#endregion
		#region IEntityServices implementation
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		/// <summary>
		/// Receives references to container services from this object's associations.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Initialize service references, but not if the reference has already been initialized
			if (this._LazyLoader == null)
			{
				// Each factory is called only when its service is still missing, so services
				// already set by the constructor are kept and that factory is never invoked.
				this._LazyLoader = lazyLoader();
			}

			if (this._LoadInvoker == null)
			{
				this._LoadInvoker = loadInvoker();
			}

			if (this._ForceDetectChanges == null)
			{
				this._ForceDetectChanges = forceDetectChanges();
			}
		}
		/// <summary>
		/// Clears all references to container services.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			// After this, the navigation getters stop loading and setters stop forcing detect
			// changes until SetServices runs again.
			this._LazyLoader = null;
			this._LoadInvoker = null;
			this._ForceDetectChanges = null;
		}
		/// <summary>
		/// Lets the internal object reference for container services force a DetectChanges behaviour depending on the implementation of the container.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (this._ForceDetectChanges != null)
			{
				this._ForceDetectChanges.ForceDetectChanges();
			}
		}
		void IEntityServices.ResetEntityId()
		{
			// This resets the key to zero directly, with no change events and no detect-changes
			// call.
			this._RecordID = default(int);
		}
		#endregion
		
		#region IBusinessEntity Overrides 
		/// <summary>
		/// The Id property
		/// </summary>
		public override int Id
		{
			get
			{
				// Id reads through the RecordID property, so it matches the value held in
				// _RecordID.
				return this.RecordID;
			}
		}
		#endregion
	}
	#region Partial Class
	/// <summary>
	/// Partial class representing the Activity entity.
	/// </summary>
	public partial class Activity: IAggregateRoot
	{
		#region Constructor

		/// <summary>
		/// Initializes a new copy of <see cref="Activity" /> class.
		/// </summary>
		protected Activity(Activity source) : this()
		{
			// this() builds the defaults, a fresh UID and new tracking references first, and Copy
			// then overwrites them from the source.
			Copy(source);
		}
		#endregion

		#region Private Fields

		private TrackingReference<bool> _trackedIsChargeable = new TrackingReference<bool>();
		private TrackingReference<ActivityUnit> _trackedIsHourly = new TrackingReference<ActivityUnit>();

		#endregion

		#region Copy Method

		/// <summary>
		/// Copies all the information from the specified activity.
		/// </summary>
		protected void Copy(Activity activity)
		{
			this.CopyEntity(activity);
			// The cast to object makes this a plain reference null check. When the source's
			// reference is present it is shared rather than duplicated, so the clone and the
			// source then hold the same TrackingReference objects.
			if ((object)activity._trackedIsChargeable != null)
				_trackedIsChargeable = activity._trackedIsChargeable;
			if ((object)activity._trackedIsHourly != null)
				_trackedIsHourly = activity._trackedIsHourly;
		}

		#endregion

		#region ILoadable Implementation

		public void OnLoaded()
		{
			// Stores the current Chargeable flag and unit type into the tracking references. A
			// null UnitType is stored as Minutes because it goes through ActivityUnitType.
			_trackedIsChargeable.Value = Chargeable;
			_trackedIsHourly.Value = ActivityUnitType;
		}

		#endregion
		
		#region ICloneable interface implementation

		public ISAPIActivity Clone()
		{
			// The result is a new Activity built by the protected copy constructor, including the
			// shared tracking references.
			return new Activity(this);
		}

		#endregion

		#region GetChangeListForDelete
		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// The list starts with this entity, so it comes before any register rows in the
			// result.
			var items = new List<IPersistable> {this};

			// Reading TimeBillingTaskRegisters may trigger a lazy load. Registers with IsNew set
			// to true are skipped, and each persisted one adds its own delete items.
			foreach (var timeBillingTaskRegister in TimeBillingTaskRegisters.Where(b=> b.IsNew == false))
			{
				items.AddRange(timeBillingTaskRegister.GetChangeListForDelete().ItemsToDelete);
			}

			// All gathered items go in as the second argument, and the first is passed as null.
			return new ChangeList<IPersistable>(null, items);
		}
		#endregion

        #region API Properties

        [MapPropertyFrom("UnitType")]
        public ActivityUnit ActivityUnitType
        {
            get
            {
                // Only null falls back to Minutes. Any other int is cast without a range check, so
                // an unknown number yields an enum value with no named member rather than an
                // exception.
                return UnitType == null ? ActivityUnit.Minutes : (ActivityUnit)UnitType;
            }
            // Writing through UnitType keeps the change guard, the events and the detect-changes
            // call.
            set { UnitType = (int)value; }
        }

        public ActivityRateSource ActivityRateType
        {
            // Both directions are plain casts over RateToUse, so unknown numbers pass through
            // unchanged and the setter raises RateToUse change events.
            get { return (ActivityRateSource)RateToUse; }
            set { RateToUse = (int)value; }
        }
        #endregion

        public TrackingReference<bool> TrackedIsChargeable => _trackedIsChargeable;

        public TrackingReference<ActivityUnit> TrackedIsHourly => _trackedIsHourly;

        /// <summary>
        /// This is a plain auto-property with no change notification and no detect-changes call.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
    }
	#endregion

}
