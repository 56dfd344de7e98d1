/*
 * Holds one activity slip row mapped to the ActivitySlip table and keeps related Activity, Card,
 * Job and PayrollCategory objects in step with their key fields. Each mapped setter does nothing
 * when the value is unchanged; otherwise it checks dates or decimals against SQL ranges, raises
 * PropertyChanging, stores the field, raises PropertyChanged and then asks the injected change
 * detector to run. Navigation getters load through an ILazyLoader and ILoadInvoker supplied by the
 * constructor or by SetServices. The constructor stamps a new UID and LastModified. OnLoaded seeds
 * the tracking reference for the payroll category id, and Clone copies through the protected copy
 * constructor.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Context;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Services.API.TimeBilling;
	using VALNEVIK.Huxley.Utilities.General;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Data.SqlTypes;

	/// <summary>
	/// Only the scalar fields are serialized; the navigation and service fields below are marked
	/// NonSerialized, so a deserialized instance has no related objects or services until
	/// SetServices is called.
	/// </summary>
	[Serializable]
	[Table("ActivitySlip")]
	public class ActivitySlip : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IEntityServices, ISAPIActivitySlip, VALNEVIK.Huxley.API.Entities.TimeBilling.IActivitySlip, IAggregateRoot, VALNEVIK.Huxley.API.Core.IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, ICloneable<ISAPIActivitySlip>, VALNEVIK.Huxley.API.Entities.IEntityUidSupport, VALNEVIK.Huxley.API.Entities.IEntityTimeStampSupport, ILoadable, ILoadExecutor
	{
#region Private Fields
		/// <summary>
		/// Primary key value, also returned by IEntityServices.RealId and Id; ResetEntityId sets it
		/// back to 0.
		/// </summary>
		private Int32 _RecordID;
		/// <summary>
		/// Row version column marked Timestamp, so its value comes from the database on each write
		/// rather than from business code.
		/// </summary>
		private Byte[] _ChangeCtr;
		private Int32 _ProviderCardId;
		private String _Identifier;
		private DateTime _Date;
		/// <summary>
		/// Nullable key that the Customer navigation setter fills from a Card's RealId.
		/// </summary>
		private Nullable<Int32> _CustomerId;
		private Int32 _ActivityId;
		private Decimal _UnitCount;
		private String _Notes;
		private Decimal _AdjustmentCount;
		private Decimal _AlreadyBilledCount;
		private Decimal _Rate;
		private Decimal _AdjustmentAmount;
		private Decimal _AlreadyBilledAmount;
		private Nullable<DateTime> _StartTime;
		private Nullable<DateTime> _EndTime;
		private Nullable<Int32> _JobId;
		private Nullable<Int32> _HourlySalaryPayrollCategoryId;
		private String _StartStopDescription;
		private Decimal _HoursPaidAmount;
		private Decimal _PaidToEmployeeAmount;
		private Nullable<Int32> _ElapsedTime;
		/// <summary>
		/// Given a fresh Guid in OnCreated, so every constructed instance starts with a distinct
		/// UID.
		/// </summary>
		private Nullable<global::System.Guid> _UID;
		private DateTime _LastModified;
		/// <summary>
		/// Navigation fields are filled by the lazy loader or by the private navigation setters,
		/// which also copy the related RealId into the matching key field.
		/// </summary>
		[NonSerialized]
		private Activity _Activity;
		[NonSerialized]
		private Card _Card;
		[NonSerialized]
		private Card _Customer;
		[NonSerialized]
		private Job _Job;
		[NonSerialized]
		private PayrollCategory _PayrollCategory;
		/// <summary>
		/// Services injected by the second constructor or by SetServices; while they are null,
		/// getters skip loading and setters skip change detection.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion Private Fields
#region Constructors

		/// <summary>
		/// The five navigation fields are set to null explicitly before OnCreated runs, so
		/// OnCreated always runs on an instance with no related objects loaded.
		/// </summary>
		public ActivitySlip()
		{
			this._Activity = null;
			this._Card = null;
			this._Customer = null;
			this._Job = null;
			this._PayrollCategory = null;
			this.OnCreated();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so UID, LastModified and the
		/// PropertyChanged handler are set before the services are stored; _ForceDetectChanges
		/// stays null here until SetServices fills it.
		/// </summary>
		public ActivitySlip(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion Constructors
#region Public Properties

		[Mapped]
		[Key]
		[Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return this._RecordID;
			}
			set
			{
				// Assigning the current value again raises no events and skips change detection.
				if (this._RecordID != value)
				{
					this.SendPropertyChanging();
					this._RecordID = value;
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return this._ChangeCtr;
			}
			set
			{
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change and raises events.
				if (this._ChangeCtr != value)
				{
					this.SendPropertyChanging();
					this._ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ProviderCardId")]
		public Int32 ProviderCardId
		{
			get
			{
				return this._ProviderCardId;
			}
			set
			{
				if (this._ProviderCardId != value)
				{
					this.SendPropertyChanging();
					this._ProviderCardId = value;
					this.SendPropertyChanged("ProviderCardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(255)]
		[Column("Identifier")]
		public String Identifier
		{
			get
			{
				return this._Identifier;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string held in a
				// different instance is ignored.
				if (this._Identifier != value)
				{
					this.SendPropertyChanging();
					this._Identifier = value;
					this.SendPropertyChanged("Identifier");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Date", TypeName="datetime")]
		public DateTime Date
		{
			get
			{
				return this._Date;
			}
			set
			{
				if (this._Date != value)
				{
										// SqlDateTime covers 1753-01-01 to 9999-12-31, so for
										// example assigning DateTime.MinValue (year 1) throws
										// before any event is raised; the check runs only when a
										// different value is assigned.
										if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException(ExceptionCodes.DataTooLarge, "Invalid Date", new object[] {value});
					}
					this.SendPropertyChanging();
					this._Date = value;
					this.SendPropertyChanged("Date");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("CustomerId")]
		public Nullable<Int32> CustomerId
		{
			get
			{
				return this._CustomerId;
			}
			set
			{
				// Lifted Nullable comparison: changing from null to 0 or from 0 to null counts as
				// a change.
				if (this._CustomerId != value)
				{
					this.SendPropertyChanging();
					this._CustomerId = value;
					this.SendPropertyChanged("CustomerId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ActivityId")]
		public Int32 ActivityId
		{
			get
			{
				return this._ActivityId;
			}
			set
			{
				if (this._ActivityId != value)
				{
					this.SendPropertyChanging();
					this._ActivityId = value;
					this.SendPropertyChanged("ActivityId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UnitCount")]
		public Decimal UnitCount
		{
			get
			{
				return this._UnitCount;
			}
			set
			{
				if (this._UnitCount != value)
				{
					                              // Converting to SQL decimal(19,6) allows at most 13
					                              // digits before the point, so 1234567890123.5 passes
					                              // and 12345678901234 throws; the converted result is
					                              // discarded, so the unconverted value is what gets
					                              // stored.
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  // Any failure from the conversion is wrapped as DataTooLarge,
                                  // and the field and events are left untouched.
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._UnitCount = value;
					this.SendPropertyChanged("UnitCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(255)]
		[Column("Notes")]
		public String Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if (this._Notes != value)
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AdjustmentCount")]
		public Decimal AdjustmentCount
		{
			get
			{
				return this._AdjustmentCount;
			}
			set
			{
				if (this._AdjustmentCount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._AdjustmentCount = value;
					this.SendPropertyChanged("AdjustmentCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AlreadyBilledCount")]
		public Decimal AlreadyBilledCount
		{
			get
			{
				return this._AlreadyBilledCount;
			}
			set
			{
				if (this._AlreadyBilledCount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._AlreadyBilledCount = value;
					this.SendPropertyChanged("AlreadyBilledCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Rate")]
		public Decimal Rate
		{
			get
			{
				return this._Rate;
			}
			set
			{
				if (this._Rate != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._Rate = value;
					this.SendPropertyChanged("Rate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AdjustmentAmount")]
		public Decimal AdjustmentAmount
		{
			get
			{
				return this._AdjustmentAmount;
			}
			set
			{
				if (this._AdjustmentAmount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._AdjustmentAmount = value;
					this.SendPropertyChanged("AdjustmentAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("AlreadyBilledAmount")]
		public Decimal AlreadyBilledAmount
		{
			get
			{
				return this._AlreadyBilledAmount;
			}
			set
			{
				if (this._AlreadyBilledAmount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._AlreadyBilledAmount = value;
					this.SendPropertyChanged("AlreadyBilledAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("StartTime", TypeName="datetime")]
		public Nullable<DateTime> StartTime
		{
			get
			{
				return this._StartTime;
			}
			set
			{
				if (this._StartTime != value)
				{
															// A null value skips the range check and clears the
															// time; only a value that is present must fall
															// within the SqlDateTime range.
															if (value.HasValue)
					{
						if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.DataTooLarge, "Invalid Date", new object[] {value});
						}
					}
					this.SendPropertyChanging();
					this._StartTime = value;
					this.SendPropertyChanged("StartTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("EndTime", TypeName="datetime")]
		public Nullable<DateTime> EndTime
		{
			get
			{
				return this._EndTime;
			}
			set
			{
				if (this._EndTime != value)
				{
															// Same rule as StartTime: null passes, while a
															// present value outside the SqlDateTime range throws
															// before the change is applied.
															if (value.HasValue)
					{
						if (value.Value < (DateTime)SqlDateTime.MinValue || value.Value > (DateTime)SqlDateTime.MaxValue)
						{
							throw new HuxleyDataException(ExceptionCodes.DataTooLarge, "Invalid Date", new object[] {value});
						}
					}
					this.SendPropertyChanging();
					this._EndTime = value;
					this.SendPropertyChanged("EndTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("JobId")]
		public Nullable<Int32> JobId
		{
			get
			{
				return this._JobId;
			}
			set
			{
				if (this._JobId != value)
				{
					this.SendPropertyChanging();
					this._JobId = value;
					this.SendPropertyChanged("JobId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("HourlySalaryPayrollCategoryId")]
		public Nullable<Int32> HourlySalaryPayrollCategoryId
		{
			get
			{
				return this._HourlySalaryPayrollCategoryId;
			}
			set
			{
				if (this._HourlySalaryPayrollCategoryId != value)
				{
					this.SendPropertyChanging();
					this._HourlySalaryPayrollCategoryId = value;
					this.SendPropertyChanged("HourlySalaryPayrollCategoryId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[StringLength(255)]
		[Column("StartStopDescription")]
		public String StartStopDescription
		{
			get
			{
				return this._StartStopDescription;
			}
			set
			{
				if (this._StartStopDescription != value)
				{
					this.SendPropertyChanging();
					this._StartStopDescription = value;
					this.SendPropertyChanged("StartStopDescription");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("HoursPaidAmount")]
		public Decimal HoursPaidAmount
		{
			get
			{
				return this._HoursPaidAmount;
			}
			set
			{
				if (this._HoursPaidAmount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._HoursPaidAmount = value;
					this.SendPropertyChanged("HoursPaidAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("PaidToEmployeeAmount")]
		public Decimal PaidToEmployeeAmount
		{
			get
			{
				return this._PaidToEmployeeAmount;
			}
			set
			{
				if (this._PaidToEmployeeAmount != value)
				{
					                              try
                              {
                                  SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                              }
                              catch (Exception e)
                              {
                                  throw new HuxleyDataException(ExceptionCodes.DataTooLarge, e);
                              }
					this.SendPropertyChanging();
					this._PaidToEmployeeAmount = value;
					this.SendPropertyChanged("PaidToEmployeeAmount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("ElapsedTime")]
		public Nullable<Int32> ElapsedTime
		{
			get
			{
				return this._ElapsedTime;
			}
			set
			{
				if (this._ElapsedTime != value)
				{
					this.SendPropertyChanging();
					this._ElapsedTime = value;
					this.SendPropertyChanged("ElapsedTime");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("UID")]
		public Nullable<global::System.Guid> UID
		{
			get
			{
				return this._UID;
			}
			set
			{
				if (this._UID != value)
				{
					this.SendPropertyChanging();
					this._UID = value;
					this.SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("LastModified", TypeName="datetime")]
		public DateTime LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				if (this._LastModified != value)
				{
										if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
					{
						throw new HuxleyDataException(ExceptionCodes.DataTooLarge, "Invalid Date", new object[] {value});
					}
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion Public Properties
#region Navigation Properties

		/// <summary>
		/// Private mapped navigation: every read calls the lazy loader with the property name
		/// before handing the field to the load invoker, so the invoker sees whatever the loader
		/// has just filled in.
		/// </summary>
		[Mapped]
		private Activity Activity
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Activity");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Activity);
				}
				return this._Activity;
			}
			set
			{
				if (this._Activity != value)
				{
					this.SendPropertyChanging();
					this._Activity = value;
					this.SendPropertyChanged("Activity");
					// Writes _ActivityId directly rather than through the ActivityId setter, so no
					// PropertyChanged is raised for ActivityId; clearing the activity sets the
					// non-nullable key to 0.
					if (value != null)
					{
						this._ActivityId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ActivityId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Card Card
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Card");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Card);
				}
				return this._Card;
			}
			set
			{
				if (this._Card != value)
				{
					this.SendPropertyChanging();
					this._Card = value;
					this.SendPropertyChanged("Card");
					if (value != null)
					{
						// Card is tied to ProviderCardId rather than to a field named after the
						// property; null resets it to 0.
						this._ProviderCardId = ((IEntityServices)value).RealId;
					}
					else
					{
						this._ProviderCardId = 0;
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Card Customer
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Customer");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Customer);
				}
				return this._Customer;
			}
			set
			{
				if (this._Customer != value)
				{
					this.SendPropertyChanging();
					this._Customer = value;
					this.SendPropertyChanged("Customer");
					if (value != null)
					{
						// Customer is also a Card but drives the nullable CustomerId, so clearing
						// it leaves CustomerId null rather than 0.
						this._CustomerId = new Nullable<Int32>(((IEntityServices)value).RealId);
					}
					else
					{
						this._CustomerId = new Nullable<Int32>();
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private Job Job
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "Job");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_Job);
				}
				return this._Job;
			}
			set
			{
				if (this._Job != value)
				{
					this.SendPropertyChanging();
					this._Job = value;
					this.SendPropertyChanged("Job");
					if (value != null)
					{
						// Setting the job copies its RealId into JobId; clearing it sets JobId to
						// null.
						this._JobId = new Nullable<Int32>(((IEntityServices)value).RealId);
					}
					else
					{
						this._JobId = new Nullable<Int32>();
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		private PayrollCategory PayrollCategory
		{
			get
			{
				if (_LazyLoader != null)
				{
					_LazyLoader.Load(this, "PayrollCategory");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke(_PayrollCategory);
				}
				return this._PayrollCategory;
			}
			set
			{
				if (this._PayrollCategory != value)
				{
					this.SendPropertyChanging();
					this._PayrollCategory = value;
					this.SendPropertyChanged("PayrollCategory");
					if (value != null)
					{
						// Updates the key field only; the tracking reference for this id is
						// changed solely through the IActivitySlip interface setter.
						this._HourlySalaryPayrollCategoryId = new Nullable<Int32>(((IEntityServices)value).RealId);
					}
					else
					{
						this._HourlySalaryPayrollCategoryId = new Nullable<Int32>();
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion Navigation Properties
#region IEntityServices

		/// <summary>
		/// Returns the raw key field, and other entities' navigation setters copy this value into
		/// their own foreign keys.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}

		/// <summary>
		/// Marked field: NonSerialized so the subscribers of these events are not serialized along
		/// with the entity.
		/// </summary>
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				// Reuses one static args instance whose property name is empty, so
				// PropertyChanging listeners are not told which property is about to change.
				this.PropertyChanging.Invoke(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				// A new args object is built for each call and carries the name of the property
				// that changed.
				this.PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each factory is invoked only when its service is still null, so services already passed
		/// to the constructor are kept rather than replaced.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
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

		/// <summary>
		/// After this, navigation getters return their cached fields without loading and setters no
		/// longer trigger change detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// Does nothing when no change detector is attached, for example before SetServices or
			// after ClearServices.
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
		}

		/// <summary>
		/// Zeroes the key directly, raising no events and running no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
            _RecordID = 0;
		}

		#endregion IEntityServices

#region IDomainObject

	    /// <summary>
	    /// Domain identity is the same RecordID used as the database key.
	    /// </summary>
	    public override int Id => RecordID;

	    #endregion IDomainObject

#region Methods
		/// <summary>
		/// Writes _UID and _LastModified directly instead of through their setters, so no events
		/// fire and no range checks run; the handler is subscribed last, after these initial values
		/// are in place.
		/// </summary>
		private void OnCreated()
		{
			this._UID = new Nullable<global::System.Guid>(global::System.Guid.NewGuid());
			this._LastModified = DateUtility.NowForServices();
			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
		}

		// Converts from the flat attributes used to create Activity Slips
		// and the attributes needed to maintain compatibility with timesheets.
		public string EventId
		{
			get
			{
                // EventId reads and writes Identifier through its property, so setting EventId
                // raises events named Identifier.
                return this.Identifier;
			}
			set
			{
                this.Identifier = value;
			}
		}

		#endregion Methods
		#region Protected Constructor
		/// <summary>
		/// this() runs first and sets up a fresh instance before CopyEntity copies from source; the
		/// tracking reference created by the field initializer is replaced only when the source has
		/// one.
		/// </summary>
		protected ActivitySlip(ActivitySlip source) : this()
		{
			CopyEntity(source);
			// Copy special case properties
			if (source._trackedHourlySalaryPayrollCategoryId != null)
			{
				this._trackedHourlySalaryPayrollCategoryId = source._trackedHourlySalaryPayrollCategoryId;
			}
		}

		#endregion
		#region Interface Properties
		/// <summary>
		/// Exposes the tracking reference so that callers can read the id value recorded through
		/// it.
		/// </summary>
		public TrackingReference<Nullable<Int32>> TrackHourlySalaryPayrollCategoryId
		{
			get
			{
				return this._trackedHourlySalaryPayrollCategoryId;
			}
		}
		#endregion Interface Properties
		#region Interface Members
		/// <summary>
		/// Explicit interface implementation: its setter writes the mapped property, with events
		/// and change detection, and then also records the value in the tracking reference, which
		/// the class's own property setter does not do.
		/// </summary>
		Nullable<Int32> VALNEVIK.Huxley.API.Entities.TimeBilling.IActivitySlip.HourlySalaryPayrollCategoryId
		{
			get
			{
				return this.HourlySalaryPayrollCategoryId;
			}
			set
			{
				this.HourlySalaryPayrollCategoryId = value;
				this.TrackHourlySalaryPayrollCategoryId.Value = value;
			}
		}
		#endregion Interface Members
		#region Private Members
		/// <summary>
		/// Field initializers run before any constructor body, so every instance starts with an
		/// empty tracking reference until OnLoaded or the copy constructor replaces it.
		/// </summary>
		private TrackingReference<Nullable<Int32>> _trackedHourlySalaryPayrollCategoryId = new TrackingReference<Nullable<Int32>>();
		
		#endregion

		/// <summary>
		/// Replaces the tracking reference with a new one seeded from the current
		/// HourlySalaryPayrollCategoryId; any value tracked before this call is discarded.
		/// </summary>
		public void OnLoaded()
		{
			this._trackedHourlySalaryPayrollCategoryId = new TrackingReference<Nullable<Int32>>(this.HourlySalaryPayrollCategoryId);
		}

		/// <summary>
		/// Copies through the protected constructor, so the copy receives a fresh UID and
		/// LastModified from OnCreated before CopyEntity runs, and is returned through the
		/// ISAPIActivitySlip interface.
		/// </summary>
		public ISAPIActivitySlip Clone()
		{
			return new ActivitySlip(this);
		}

    	/// <summary>
    	/// Auto-property that no member of this class reads or writes.
    	/// </summary>
    	public bool UseSuppliedUid { get; set; }

#region Constants
		/// <summary>
		/// Static and shared by every instance, so all PropertyChanging notifications carry the
		/// same args object with an empty property name.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		#endregion

	}
}
#pragma warning restore 1591
