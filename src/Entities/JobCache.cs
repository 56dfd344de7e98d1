/*
 * Maps one row of the JobCache table: a row-versioned record of six decimal running totals for one
 * job, namely income, expense and cost plus a separate 13Period figure for each. Every mapped
 * setter follows the same sequence: return early on an equal value, validate, raise
 * PropertyChanging, store, raise PropertyChanged, then ask the injected change-detection service
 * to rescan. Services arrive through the two-argument constructor or SetServices. Without them the
 * Job property just returns its field and change detection does nothing. The AddTo methods
 * accumulate through the setters, and NetProfitLossIncluding13Period combines all six totals.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	// Summary:
	//     Data structure for job wip balances, holds cached running balances from wip
	//     transactions.
	[Serializable]
	[Table("JobCache")]
	public class JobCache : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIJobCache, IJobCache, IAggregateRoot, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, ICloneable<ISAPIJobCache>
	{
		#region Private fields
		/// <summary>
		/// Key value that Id and the IEntityServices RealId both read; ResetEntityId sets it to 0
		/// without raising events.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		private int _JobId;
		private decimal _Income;
		private decimal _Expense;
		private decimal _Cost;
		private decimal _Income13Period;
		private decimal _Expense13Period;
		private decimal _Cost13Period;

		/// <summary>
		/// Navigation target that the Job setter keeps in step with _JobId; unlike the service
		/// fields it is not marked NonSerialized.
		/// </summary>
		private Job _Job;
		#endregion

		#region Services
		/// <summary>
		/// The three service fields are excluded from serialization and stay null until injected,
		/// and every use of them goes through a null check.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		#endregion
		#region OnCreated
		/// <summary>
		/// Subscribes OnPropertyChangedEvent to this object's own PropertyChanged, so every
		/// SendPropertyChanged call below also reaches that handler.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChangedEvent);
			
		}	

		#endregion


		#region Contructors
		public JobCache()
		{
			_Job = null;			OnCreated();		}

		/// <summary>
		/// Runs the parameterless constructor first so the OnCreated subscription is in place; the
		/// change-detection service is left null here, and only SetServices can supply it.
		/// </summary>
		public JobCache(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
				// An equal value returns before any event or change-detection call, so assigning
				// the current value has no side effects.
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
				// For a byte array this compares references, so a new array holding the same bytes
				// still counts as a change.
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
						// Only the exception matters: the converted result is discarded and the
						// field receives value as passed. Precision 19 with scale 6 leaves 13
						// integer digits, so 9999999999999.5 passes and 10000000000000 fails.
						SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception inner)
					{
						// Any failure is rethrown as a HuxleyDataException with the original as
						// inner exception, before any event fires or the field changes.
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
		public Job Job
		{
			get
			{
				// Each read first asks the lazy loader to fill the Job navigation, then passes the
				// field to the load invoker; with neither service set it returns the field as it
				// is.
				_LazyLoader?.Load(this, "Job");
				_LoadInvoker?.Invoke(_Job);
				return _Job;
			}
			set
			{
				// _Job is cleared before the old job's JobCache is set to null, so a read of this
				// property during that call finds no current job; the new job is then pointed back
				// at this cache.
				Job job = _Job;
				if (job != value)
				{
					SendPropertyChanging();
					if (job != null)
					{
						_Job = null;
						job.JobCache = null;
					}
					_Job = value;
					if (value != null)
					{
						value.JobCache = this;
					 // _JobId is written directly, so no separate JobId event is raised; it takes
					 // the new job's RealId, and becomes 0 when the job is cleared.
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
		/// Every changing notification uses one shared argument with an empty property name, so
		/// subscribers learn that a change is coming but not which property.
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
		/// constructor are kept and repeated calls create nothing new.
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
		/// After this, setters no longer trigger change detection and Job reads no longer lazy
		/// load, until SetServices runs again.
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
		/// Writes the field directly, so unlike the RecordID setter it raises no events and forces
		/// no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}
		#endregion

		#region Copy constructor and Copy function

		/// <summary>
		/// Runs the parameterless constructor before CopyEntity, so the copy gets its own OnCreated
		/// subscription.
		/// </summary>
		protected JobCache(JobCache source)
			: this()
		{
			Copy(source);
		}

		protected void Copy(JobCache other)
		{
			CopyEntity(other);
		}

		/// <summary>
		/// Returns a new instance built by the protected copy constructor; CopyEntity decides what
		/// is carried over.
		/// </summary>
		public ISAPIJobCache Clone()
		{
			return new JobCache(this);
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

				#region IJobCache Members
		/// <summary>
		/// Each AddTo method goes through the matching setter, so the sum is precision-checked and
		/// raises events; adding 0 leaves the value equal and does nothing.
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

		/// <summary>
		/// Total income minus total cost and expense across both period groups. Example: Income
		/// 1000 and Income13Period 200 against Cost 300, Cost13Period 50, Expense 100 and
		/// Expense13Period 25 gives 1200 - 475 = 725.
		/// </summary>
		public decimal NetProfitLossIncluding13Period
		{
			get
			{
				// NetProfitLoss + NetProfitLossFor13Period
		return this.Income + this.Income13Period - (this.Cost + this.Cost13Period + this.Expense + this.Expense13Period);
			}
		}

		#endregion
	}
}
