/*
 * Maps one row of the JobRegister table: income, cost and expense totals, each with a 13Period
 * counterpart, for one combination of job, account, year and month, plus a UID and a LastModified
 * stamp. Every setter follows the same sequence: skip equal values, validate decimals and dates,
 * raise PropertyChanging, store, raise PropertyChanged, then force change detection when that
 * service is injected. The Job setter keeps this row inside the job's JobRegister collection.
 * GetKey exposes the four key values as a JobRegisterKey, and the AddTo methods accumulate amounts
 * through the validating setters.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	// Summary:
	//     Wip data structure for job to date balances for job and account.
	[Serializable]
	[Table("JobRegister")]
	public class JobRegister : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIJobRegister, IJobRegister, IPeriodicValue<JobRegisterKey>, IAggregateRoot, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, ICloneable<ISAPIJobRegister>, IEntityUidSupport
	{
		#region Private fields
		/// <summary>
		/// Key value that Id and RealId both read; ResetEntityId sets it to 0 directly.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _JobId;
		private int _AccountId;
		private int _Year;
		private int _Month;
		private decimal _Income;
		private decimal _Cost;
		private decimal _Expense;
		private decimal _Income13Period;
		private decimal _Cost13Period;
		private decimal _Expense13Period;
		/// <summary>
		/// Nullable, but OnCreated fills it with a fresh Guid on every construction, so it is null
		/// only after an explicit assignment.
		/// </summary>
		private Guid? _UID;
		/// <summary>
		/// Set from DateUtility.NowForServices() on creation; that field assignment bypasses the
		/// range check in the LastModified setter.
		/// </summary>
		private DateTime _LastModified;
		
		/// <summary>
		/// Account is excluded from serialization while the Job field is not, so a serialized
		/// register carries its Job but not its Account.
		/// </summary>
		[NonSerialized]
		private Account _Account;
		private Job _Job;
		#endregion

		#region Services
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		#region OnCreated
		/// <summary>
		/// Runs on every construction path, including the copy constructor before CopyEntity: it
		/// assigns a new UID and timestamp, then subscribes OnPropertyChangedEvent to this object's
		/// own PropertyChanged.
		/// </summary>
		private void OnCreated()
		{
			this._UID = Guid.NewGuid();
			this._LastModified = DateUtility.NowForServices();
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
			
		}	

		#endregion


		#region Contructors
		public JobRegister()
		{
			_Account = null;
			_Job = null;			OnCreated();		}

		/// <summary>
		/// Runs the parameterless constructor first; the change-detection service is left null, and
		/// only SetServices can supply it.
		/// </summary>
		public JobRegister(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
			: this()
		{
			this._LazyLoader = lazyLoader;
			this._LoadInvoker = loadInvoker;
		}
		#endregion
		#region Public Properties
		[Mapped]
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
				// An equal value returns early, so reassigning a property's current value fires no
				// events and forces no change detection.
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
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// For a byte array this compares references, so a new array with identical bytes
				// still raises both events.
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("JobId")]
		public int JobId
		{
			get
			{
				return _JobId;
			}
			set
			{
				if (_JobId != value)
				{
					SendPropertyChanging();
					_JobId = value;
					SendPropertyChanged("JobId");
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
				if (_AccountId != value)
				{
					SendPropertyChanging();
					_AccountId = value;
					SendPropertyChanged("AccountId");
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
				if (_Year != value)
				{
					SendPropertyChanging();
					_Year = value;
					SendPropertyChanged("Year");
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
				if (_Month != value)
				{
					SendPropertyChanging();
					_Month = value;
					SendPropertyChanged("Month");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Income")]
		public decimal Income
		{
			get
			{
				return _Income;
			}
			set
			{
				if (_Income != value)
				{
					try
					{
						// Only the exception matters; the field still receives value as passed.
						// Precision 19 with scale 6 leaves 13 integer digits, so 10000000000000
						// fails while 9999999999999.5 passes.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						// Any failure becomes a HuxleyDataException wrapping the original, thrown
						// before any event fires or the field changes.
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Income = value;
					SendPropertyChanged("Income");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Cost")]
		public decimal Cost
		{
			get
			{
				return _Cost;
			}
			set
			{
				if (_Cost != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Cost = value;
					SendPropertyChanged("Cost");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Expense")]
		public decimal Expense
		{
			get
			{
				return _Expense;
			}
			set
			{
				if (_Expense != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Expense = value;
					SendPropertyChanged("Expense");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Income13Period")]
		public decimal Income13Period
		{
			get
			{
				return _Income13Period;
			}
			set
			{
				if (_Income13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Income13Period = value;
					SendPropertyChanged("Income13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Cost13Period")]
		public decimal Cost13Period
		{
			get
			{
				return _Cost13Period;
			}
			set
			{
				if (_Cost13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Cost13Period = value;
					SendPropertyChanged("Cost13Period");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Expense13Period")]
		public decimal Expense13Period
		{
			get
			{
				return _Expense13Period;
			}
			set
			{
				if (_Expense13Period != value)
				{
					try
					{
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, inner);
					}
					SendPropertyChanging();
					_Expense13Period = value;
					SendPropertyChanged("Expense13Period");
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
				// Nullable comparison: null against null counts as equal, while null against any
				// Guid counts as a change.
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
		[Column("LastModified", TypeName="datetime")]
		public DateTime LastModified
		{
			get
			{
				return _LastModified;
			}
			set
			{
				if (_LastModified != value)
				{
					// Values that fall outside the SqlDateTime range of the datetime column are
					// rejected before any event; default(DateTime) is earlier than
					// SqlDateTime.MinValue, so assigning it throws.
					if (((value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue)
								|| (value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)))
					{
						// The date failure reuses the numeric-precision error code, with the
						// message and the rejected value attached.
						throw new HuxleyDataException(Huxley.API.ExceptionCodes.StandardException_PropertyNumericPrecisionInvalid, "Invalid Date", value);
					}
					SendPropertyChanging();
					_LastModified = value;
					SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// Private navigation that lazy loads on read like Job. Its setter raises the Account event
		/// before updating _AccountId, and it writes that field directly, so no AccountId event
		/// follows.
		/// </summary>
		[Mapped]
		private Account Account
		{
			get
			{
				_LazyLoader?.Load(this, "Account");
				_LoadInvoker?.Invoke(_Account);
				return _Account;
			}
			set
			{
				if ((_Account != value))
				{
					SendPropertyChanging();
					_Account = value;
					SendPropertyChanged("Account");
					if(value != null)
					{
						// AccountId takes the account's RealId, or 0 when the account is cleared.
						_AccountId = ((IEntityServices)value).RealId;
					}
					else
					{
						_AccountId = default(int);
					}
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public Job Job
		{
			get
			{
				// Asks the lazy loader to fill Job, then passes the field to the load invoker;
				// with no services set it returns the field as it is.
				_LazyLoader?.Load(this, "Job");
				_LoadInvoker?.Invoke(_Job);
				return _Job;
			}
			set
			{
				// Moving a register between jobs removes it from the old job's JobRegister
				// collection and adds it to the new one. _Job is cleared first, so a read during
				// removal finds no current job.
				Job job = _Job;
				if (job != value)
				{
					SendPropertyChanging();
					if (job != null)
					{
						_Job = null;
						job.JobRegister.Remove(this);
					}
					_Job = value;
					if (value != null)
					{
						value.JobRegister.Add(this);
					 // _JobId is written directly, so no JobId event is raised; it takes the new
					 // job's RealId, or 0 when the job is cleared.
					 _JobId = ((IEntityServices)value).RealId;
					}
					else
					{
						_JobId = default(int);
					}
					SendPropertyChanged("Job");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		#endregion
		#region IEntityServices

		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}
		#endregion
		#region INotifyPropertyChanging

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		#endregion
		#region INotifyPropertyChanged

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		#region INotifyPropertyChanging and INotifyPropertyChanged


		/// <summary>
		/// Every changing notification shares one argument with an empty property name, so
		/// subscribers cannot tell which property is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((PropertyChanging != null))
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region IEntityServices members

		/// <summary>
		/// Each factory is called only for a slot that is still null, so services given to the
		/// constructor are kept and later calls create nothing new.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null)
			{
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null)
			{
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null)
			{
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// Afterwards, setters stop forcing change detection and navigation reads stop lazy
		/// loading, until SetServices runs again.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			this._LazyLoader = null;
			this._LoadInvoker = null;			this._ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if(_ForceDetectChanges != null)
			{
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the field directly, so it raises no events and forces no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#endregion

		#region IJobRegister Members

		/// <summary>
		/// Create a JobRegister with key values
		/// </summary>
		/// <param name="jobId"></param>
		/// <param name="accountId"></param>
		/// <param name="year"></param>
		/// <param name="month"></param>
		public JobRegister(int jobId, int accountId, int year, int month)
			: this()
		{
			// The key values go through their setters, so OnPropertyChangedEvent sees each change;
			// change detection is still a no-op because no service exists yet.
			JobId = jobId;
			AccountId = accountId;
			Year = year;
			Month = month;
			// Written to the fields directly, so these two assignments raise no events.
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
		}

		/// <summary>
		/// Key to identify uniquely Job Register Entry - JobId, AccountId, Year and Month
		/// </summary>
		private JobRegisterKey _jobRegisterKey;
		/// <summary>
		/// Builds the key from the current JobId, AccountId, Year and Month on the first call only,
		/// and returns that same instance on later calls.
		/// </summary>
		public JobRegisterKey GetKey()
		{
			if (_jobRegisterKey == null)
			{
				_jobRegisterKey = new JobRegisterKey(JobId, AccountId, Year, Month);
			}
			return _jobRegisterKey;
		}
		#endregion

		#region Id

		public override int Id
		{
			get
			{
				return RecordID;
			}
		} 
		#endregion

		#region Copy constructor and Copy function

		/// <summary>
		/// Runs the parameterless constructor before CopyEntity, so the copy first gets its own
		/// UID, timestamp and handler subscription.
		/// </summary>
		protected JobRegister(JobRegister source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(JobRegister other)
		{
			CopyEntity(other);
		}

		/// <summary>
		/// Returns a new instance made by the protected copy constructor; CopyEntity decides what
		/// is carried over.
		/// </summary>
		public ISAPIJobRegister Clone()
		{
			return new JobRegister(this);
		}
		#endregion
		#region IJobRegister Members
		/// <summary>
		/// Each AddTo method goes through the matching setter, so the sum is precision-checked and
		/// raises events; adding 0 changes nothing.
		/// </summary>
		public void AddToIncome(decimal value)
		{
			Income += value;
		}

		public void AddToCost(decimal value)
		{
			Cost += value;
		}

		public void AddToExpense(decimal value)
		{
			Expense += value;
		}

		public void AddToIncome13Period(decimal value)
		{
			Income13Period += value;
		}

		public void AddToCost13Period(decimal value)
		{
			Cost13Period += value;
		}

		public void AddToExpense13Period(decimal value)
		{
			Expense13Period += value;
		}
		#endregion
		#region UseSuppliedUid
		/// <summary>
		/// Plain auto-property with no Mapped or Column attribute and no change events; nothing in
		/// this class reads it.
		/// </summary>
		public bool UseSuppliedUid { get; set; } 
		#endregion
	}
}
