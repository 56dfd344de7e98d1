/*
 * Maps the PayrollSettings row's scalar columns, including ids of the active state payroll tax
 * record and pay run, and exposes it through the settings interfaces. Setters share one path: they
 * ignore an unchanged value, raise PropertyChanging, store the value, raise PropertyChanged, then
 * trigger the attached change-detection service. The constructor subscribes
 * OnPropertyChangedEvent, so every PropertyChanged raise also reaches that handler. The PayRun and
 * StatePayrollTax navigations load through the attached services and, when assigned, overwrite
 * their matching id fields. Cloning builds a new instance through a copy constructor.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	[Serializable()]
	[Table("PayrollSettings")]
	public class PayrollSettings : BusinessObject, IBusinessEntity, ISAPIPayrollSettings
	{
		#region Class Implementation 

		/// <summary>
		/// Reused for every PropertyChanging raise; its empty name tells listeners nothing about
		/// which property changes.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		int _RecordID;
		byte[] _ChangeCtr;
		int _CurrentYear;
		decimal _HoursInWorkWeek;
		int _RoundNetPay;
		int? _DefaultSuperannuationFundId;
		int _DefaultSalaryWagesPayrollCategoryId;
		int _DefaultHourlyWagesPayrollCategoryId;
		int _DefaultGrossWagesPayrollCategoryId;
		int _DefaultGrossHoursPayrollCategoryId;
		int _DefaultFederalWagesPayrollCategoryId;
		int _DefaultFederalHoursPayrollCategoryId;
		String _WithholdingPayerNumber;
		int? _ActiveStatePayrollTaxRecordId;
		int? _ActivePayRunId;
		int _SuperRateAssistantExecutionState;

		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Both navigation fields are excluded from serialization, so a serialized copy keeps only
		/// ActivePayRunId and ActiveStatePayrollTaxRecordId.
		/// </summary>
		[NonSerialized]
		PayRun _PayRun;
		[NonSerialized]
		StatePayrollTax _StatePayrollTax;
		#region ILazyLoader support
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		#endregion
		#region ILoadInvoker support
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		#endregion
		#region Services support
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion
		/// <summary>
		/// Runs from the default constructor, which all three constructors reach, so each instance,
		/// including a clone, routes its own PropertyChanged raises to OnPropertyChangedEvent.
		/// Because a handler is attached, PropertyChanged is non-null after construction, and
		/// SendPropertyChanged always builds event args.
		/// </summary>
		void OnCreated()
		{
			PropertyChanged += new PropertyChangedEventHandler(OnPropertyChangedEvent);
		}
		#endregion
		/// <summary>
		/// Default constructor.
		///           /// </summary>

		public PayrollSettings()
		{
			_PayRun = null;
			_StatePayrollTax = null;
			OnCreated();
		}
		/// <summary>
		/// This constructor can be used when dependency injection is in effect.
		/// </summary>
		/// <param name="lazyLoader">The lazy loader to use</param>
		/// <param name="loadInvoker">The load invoker to use</param>
		public PayrollSettings(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Runs after this(), so the handler subscription is already in place. The
			// change-detection service stays null until SetServices.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
			
		}
	


		[Mapped]
		[Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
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
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// This compares array references, so assigning a new array with identical bytes
				// still raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("CurrentYear")]
		public int CurrentYear
		{
			get { return _CurrentYear; }
			set
			{
				if (_CurrentYear != value)
				{
					SendPropertyChanging();
					_CurrentYear = value;
					SendPropertyChanged("CurrentYear");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("HoursInWorkWeek")]
		public decimal HoursInWorkWeek
		{
			get { return _HoursInWorkWeek; }
			set
			{
				if (_HoursInWorkWeek != value)
				{
					// Validation runs before any event or assignment, so a rejected value leaves
					// the field untouched and raises nothing. The value must fit a SQL decimal of
					// precision 19 and scale 6, leaving 13 digits before the point. For example,
					// 37.5 passes, while 12345678901234 with 14 integer digits cannot fit and
					// makes the conversion throw. The converted result is discarded, so the stored
					// value is the one passed in.
					try
					{
						System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value),19,6);
					}
					catch (Exception ex)
					{
						// Any exception from the check is rethrown as HuxleyDataException with the
						// MSG_SQLOVERFLOW code, keeping the original as the inner exception.
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.MSG_SQLOVERFLOW, ex);
					}
					SendPropertyChanging();
					_HoursInWorkWeek = value;
					SendPropertyChanged("HoursInWorkWeek");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("RoundNetPay")]
		public int RoundNetPay
		{
			get { return _RoundNetPay; }
			set
			{
				if (_RoundNetPay != value)
				{
					SendPropertyChanging();
					_RoundNetPay = value;
					SendPropertyChanged("RoundNetPay");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultSuperannuationFundId")]
		public int? DefaultSuperannuationFundId
		{
			get { return _DefaultSuperannuationFundId; }
			set
			{
				// This is a lifted nullable comparison. Going from null to null is no change,
				// while null to 0 or 0 to null counts as a change.
				if (_DefaultSuperannuationFundId != value)
				{
					SendPropertyChanging();
					_DefaultSuperannuationFundId = value;
					SendPropertyChanged("DefaultSuperannuationFundId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultSalaryWagesPayrollCategoryId")]
		public int DefaultSalaryWagesPayrollCategoryId
		{
			get { return _DefaultSalaryWagesPayrollCategoryId; }
			set
			{
				if (_DefaultSalaryWagesPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultSalaryWagesPayrollCategoryId = value;
					SendPropertyChanged("DefaultSalaryWagesPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultHourlyWagesPayrollCategoryId")]
		public int DefaultHourlyWagesPayrollCategoryId
		{
			get { return _DefaultHourlyWagesPayrollCategoryId; }
			set
			{
				if (_DefaultHourlyWagesPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultHourlyWagesPayrollCategoryId = value;
					SendPropertyChanged("DefaultHourlyWagesPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultGrossWagesPayrollCategoryId")]
		public int DefaultGrossWagesPayrollCategoryId
		{
			get { return _DefaultGrossWagesPayrollCategoryId; }
			set
			{
				if (_DefaultGrossWagesPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultGrossWagesPayrollCategoryId = value;
					SendPropertyChanged("DefaultGrossWagesPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultGrossHoursPayrollCategoryId")]
		public int DefaultGrossHoursPayrollCategoryId
		{
			get { return _DefaultGrossHoursPayrollCategoryId; }
			set
			{
				if (_DefaultGrossHoursPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultGrossHoursPayrollCategoryId = value;
					SendPropertyChanged("DefaultGrossHoursPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultFederalWagesPayrollCategoryId")]
		public int DefaultFederalWagesPayrollCategoryId
		{
			get { return _DefaultFederalWagesPayrollCategoryId; }
			set
			{
				if (_DefaultFederalWagesPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultFederalWagesPayrollCategoryId = value;
					SendPropertyChanged("DefaultFederalWagesPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("DefaultFederalHoursPayrollCategoryId")]
		public int DefaultFederalHoursPayrollCategoryId
		{
			get { return _DefaultFederalHoursPayrollCategoryId; }
			set
			{
				if (_DefaultFederalHoursPayrollCategoryId != value)
				{
					SendPropertyChanging();
					_DefaultFederalHoursPayrollCategoryId = value;
					SendPropertyChanged("DefaultFederalHoursPayrollCategoryId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

		/// <summary>
		/// StringLength(255) is only an annotation; the setter stores longer strings without
		/// checking. The != compares string contents.
		/// </summary>
		[Mapped]
		[System.ComponentModel.DataAnnotations.StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("WithholdingPayerNumber")]
		public String WithholdingPayerNumber
		{
			get { return _WithholdingPayerNumber; }
			set
			{
				if (_WithholdingPayerNumber != value)
				{
					SendPropertyChanging();
					_WithholdingPayerNumber = value;
					SendPropertyChanged("WithholdingPayerNumber");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		} 

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ActiveStatePayrollTaxRecordId")]
		public int? ActiveStatePayrollTaxRecordId
		{
			get { return _ActiveStatePayrollTaxRecordId; }
			set
			{
				if (_ActiveStatePayrollTaxRecordId != value)
				{
					SendPropertyChanging();
					_ActiveStatePayrollTaxRecordId = value;
					SendPropertyChanged("ActiveStatePayrollTaxRecordId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("ActivePayRunId")]
		public int? ActivePayRunId
		{
			get { return _ActivePayRunId; }
			set
			{
				if (_ActivePayRunId != value)
				{
					SendPropertyChanging();
					_ActivePayRunId = value;
					SendPropertyChanged("ActivePayRunId");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

	

		[Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("SuperRateAssistantExecutionState")]
		public int SuperRateAssistantExecutionState
		{
			get { return _SuperRateAssistantExecutionState; }
			set
			{
				if (_SuperRateAssistantExecutionState != value)
				{
					SendPropertyChanging();
					_SuperRateAssistantExecutionState = value;
					SendPropertyChanged("SuperRateAssistantExecutionState");
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
		

	#region Relationship properties

		[Mapped]
		PayRun PayRun
		{
			get
			{
				// Each read asks the lazy loader to load PayRun, then hands the current field to
				// the load invoker. With no services attached, it returns the cached field, which
				// may be null.
				if (_LazyLoader != null) _LazyLoader.Load(this, "PayRun");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_PayRun);
				return _PayRun;
			}
			set
			{
				if (_PayRun != value)
				{
					SendPropertyChanging();
					_PayRun = value;
					SendPropertyChanged("PayRun");
					if (value != null)
					{
					// The id comes from the assigned PayRun's RealId and is written straight to
					// the field, so no ActivePayRunId events fire. For example, a PayRun with
					// RecordID 7 sets ActivePayRunId to 7.
					_ActivePayRunId = ((IEntityServices)value).RealId;
					}
					else
					{
						// Clearing the navigation sets the id to null, not 0.
						_ActivePayRunId = default(int?);
					}
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	

		[Mapped]
		StatePayrollTax StatePayrollTax
		{
			get
			{
				if (_LazyLoader != null) _LazyLoader.Load(this, "StatePayrollTax");
				if (_LoadInvoker != null) _LoadInvoker.Invoke(_StatePayrollTax);
				return _StatePayrollTax;
			}
			set
			{
				if (_StatePayrollTax != value)
				{
					SendPropertyChanging();
					_StatePayrollTax = value;
					SendPropertyChanged("StatePayrollTax");
					if (value != null)
					{
					// Same pattern as PayRun: the id follows the assigned StatePayrollTax's
					// RealId, and no ActiveStatePayrollTaxRecordId events are raised.
					_ActiveStatePayrollTaxRecordId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ActiveStatePayrollTaxRecordId = default(int?);
					}
    				((IEntityServices)(this)).ForceDetectChanges();
				}
			}
		}
	#endregion
		#region INotifyPropertyChanging Members

		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		#endregion

		#region INotifyPropertyChanged Members

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
    	#region ILazyLoad and IForceDetectChanges implementation

		/// <summary>
		/// A factory is invoked only when its slot is empty, so services injected by the
		/// constructor are kept.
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
		/// Afterwards, navigation reads return cached fields and setters no longer trigger change
		/// detection.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		/// <summary>
		/// With no service attached, this does nothing.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}
		/// <summary>
		/// Zeroes the key field directly, so no events fire and change detection is not triggered.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = default(int);
		}
		int IEntityServices.RealId
		{
			get
			{
				return this._RecordID;
			}
		}
		#endregion
		/// <summary>
		/// Gets the Id.
		/// </summary>
		public override int Id
		{
			// Reads through the RecordID property, so Id always equals RealId.
			get
			{
				return RecordID;
			}
		}

		#region ICloneable

		/// <summary>
		/// this() runs first, so the clone gets null navigations and its own OnPropertyChangedEvent
		/// subscription before CopyEntity copies from source.
		/// </summary>
		protected PayrollSettings(PayrollSettings source) : this()
		{
			Copy(source);
		}

		/// <summary>
		/// Copies all the properties from another PayrollSettings to this PayrollSettings.
		/// </summary>
		/// <param name="other">The other object to copy from.</param>
		protected void Copy(PayrollSettings other)
		{
			CopyEntity(other);
		}

		/// <summary>
		/// Returns a new object that is the clone of PayrollSettings.
		/// </summary>
		/// <returns>A new object that is the clone of PayrollSettings.</returns>
		public ISAPIPayrollSettings Clone()
		{
			// Returns a new instance rather than this one, typed as ISAPIPayrollSettings.
			return new PayrollSettings(this);
		}

		#endregion
		
		#region IPayrollSettings Members

		/// <summary>
		/// Gets or sets the super rate assistant execution state.
		/// </summary>
		/// <value>The super rate assistant execution state.</value>
		SuperRateAssistantState IPayrollSettings.SuperRateAssistantExecutionState
		{
			get
			{
				// Casts the stored int straight to SuperRateAssistantState. C# does not check that
				// the number names a defined member, so any stored value comes back as-is.
				return (SuperRateAssistantState) SuperRateAssistantExecutionState;
			}
			set
			{
				// Writes through the int property, so the usual change events and change detection
				// still happen.
				SuperRateAssistantExecutionState = (int) value;
			}
		}

		#endregion
	}
}
