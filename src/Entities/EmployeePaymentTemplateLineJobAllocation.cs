/*
 * Maps one row of the EmployeePaymentTemplateLineJobAllocation table, which links a payment
 * template financial line to a job with an optional amount. Every mapped setter follows the same
 * order: return early if the value is unchanged, raise PropertyChanging, store the value, raise
 * PropertyChanged, then ask the injected IForceDetectChanges service to run change detection.
 * Navigation getters ask the lazy loader to load the related entity and hand it to the load
 * invoker before returning the backing field. Services come from the constructor or
 * IEntityServices.SetServices. While they are null, lazy loading and change detection do nothing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// EmployeePaymentTemplateLineJobAllocation Entity 
    /// </summary>
    [Serializable]
    [Table("EmployeePaymentTemplateLineJobAllocation")]
    public class EmployeePaymentTemplateLineJobAllocation : DatabaseEntityBase , IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<EmployeePaymentTemplateLineJobAllocation>
    {
		/// <summary>
		/// Primary key. RealId returns it, so setters on related entities can copy it into their
		/// foreign keys, and ResetEntityId sets it to 0 without raising events.
		/// </summary>
		private int _RecordID;

		private byte[] _ChangeCtr;
        
		/// <summary>
		/// Foreign key for EmployeePaymentTemplateLine. The navigation setter writes this field
		/// directly, so no PropertyChanged event is raised for "EmployeePaymentTemplateLineId" in
		/// that case.
		/// </summary>
		private int _EmployeePaymentTemplateLineId;

		private int _JobId;

		private decimal? _Amount;

		/// <summary>
		/// Typed as the financial line base class, so an allocation can belong to any subclass of
		/// EmployeePaymentTemplateFinancialLine.
		/// </summary>
		private EmployeePaymentTemplateFinancialLine _EmployeePaymentTemplateLine;

		/// <summary>
		/// Only the job reference is excluded from serialization. After deserialization, JobId
		/// alone identifies the job until Job is loaded again.
		/// </summary>
		[NonSerialized]
		private Job _Job;

		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so handlers cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

	    [field: NonSerialized]
	    public event PropertyChangingEventHandler PropertyChanging;

	    [field: NonSerialized]
	    public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the lazy loader.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        /// <summary>
        /// Gets or sets the load invoker.
        /// </summary>
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        /// <summary>
        /// Gets or sets a _ForceDetectChanges.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Creates a new EmployeePaymentTemplateLineJobAllocation instance.
        /// </summary>
	    public EmployeePaymentTemplateLineJobAllocation() : this(null, null)
        {
        }

        /// <summary>
        /// Creates a new EmployeePaymentTemplateLineJobAllocation instance.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader service.</param>
        /// <param name="loadInvoker">The load invoker</param>
        /// <exclude />
		public EmployeePaymentTemplateLineJobAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
		{
            _LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
            _EmployeePaymentTemplateLine = null;
            _Job = null;
        }

        /// <summary>Gets or sets the RecordId property.</summary>
        [Mapped]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				if(_RecordID == value)
				{
					return;
				}

				SendPropertyChanging();
				_RecordID = value;
				SendPropertyChanged("RecordID");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

        ///<summary>Gets or sets the ChangeCtr property.</summary>
        [Mapped]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				// Arrays are compared by reference here, so assigning an equal but distinct byte
				// array still counts as a change.
				if(_ChangeCtr == value)
				{
					return;
				}

				SendPropertyChanging();
				_ChangeCtr = value;
				SendPropertyChanged("ChangeCtr");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>Gets or sets the EmployeePaymentTemplateLineId property.</summary>
        [Mapped]
		[Column("EmployeePaymentTemplateLineId")]
		public int EmployeePaymentTemplateLineId
		{
			get { return _EmployeePaymentTemplateLineId; }
			set
			{
				if(_EmployeePaymentTemplateLineId == value)
				{
					return;
				}

				SendPropertyChanging();
				_EmployeePaymentTemplateLineId = value;
				SendPropertyChanged("EmployeePaymentTemplateLineId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>Gets or sets the JobId property.</summary>
        [Mapped]
		[Column("JobId")]
		public int JobId
		{
			get { return _JobId; }
			set
			{
				if(_JobId == value)
				{
					return;
				}

				SendPropertyChanging();
				_JobId = value;
				SendPropertyChanged("JobId");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

        /// <summary>Gets or sets the Amount property.</summary>
        [Mapped]
		[Column("Amount")]
		public decimal? Amount
		{
			get { return _Amount; }
			set
			{
				// Nullable equality treats null == null as equal, so clearing an already null
				// amount raises no events.
				if(_Amount == value)
				{
					return;
				}

				if(value.HasValue)
				{
					try
					{
						// The converted result is discarded. The call only checks that the value
						// fits SQL decimal(19,6), which allows at most 13 digits before the point,
						// and the stored value is the original decimal.
						SqlDecimal.ConvertToPrecScale(value.Value, 19, 6);
					}
					catch(Exception ex)
					{
						// The exception is thrown before SendPropertyChanging, so a rejected
						// amount leaves the field unchanged and raises no events.
						throw new HuxleyDataException(ExceptionCodes.HUX10012, ex);
					}
				}

				SendPropertyChanging();
				_Amount = value;
				SendPropertyChanged("Amount");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

				[Mapped]
    	public EmployeePaymentTemplateFinancialLine EmployeePaymentTemplateLine
		{
			get
			{
				_LazyLoader?.Load(this, "EmployeePaymentTemplateLine");
				_LoadInvoker?.Invoke(_EmployeePaymentTemplateLine);
				return _EmployeePaymentTemplateLine;
			}
			set
			{
				var current = _EmployeePaymentTemplateLine;

				if(ReferenceEquals(current, value))
				{
					return;
				}

				SendPropertyChanging();
				if(current != null)
				{
					// The back-reference is cleared before removal, so it is already null while
					// the old line's collection removes this allocation.
					_EmployeePaymentTemplateLine = null;
					current.EmployeePaymentTemplateLineJobAllocation.Remove(this);
				}

				_EmployeePaymentTemplateLine = value;

				if(value != null)
				{
					// The allocation joins the new line's collection before the foreign key is
					// copied. A line whose RecordID has not been set gives an id of 0.
					value.EmployeePaymentTemplateLineJobAllocation.Add(this);
                    _EmployeePaymentTemplateLineId = ((IEntityServices)value).RealId;
				}
				else
				{
					_EmployeePaymentTemplateLineId = 0;
				}

                // PropertyChanged is raised only after both collections and the foreign key have
                // been updated, so handlers see a consistent state.
                SendPropertyChanged("EmployeePaymentTemplateLine");
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Unlike EmployeePaymentTemplateLine, this setter touches no collection on the job side.
		/// It raises PropertyChanged before JobId is synchronised.
		/// </summary>
		[Mapped]
		private Job Job
		{
			get
			{
				_LazyLoader?.Load(this, "Job");
				_LoadInvoker?.Invoke(_Job);
				return _Job;
			}
			set
			{
				if(ReferenceEquals(_Job, value))
				{
					return;
				}

				SendPropertyChanging();
				_Job = value;
                SendPropertyChanged("Job");

				if(value != null)
				{
                    _JobId = ((IEntityServices)value).RealId;
				}
				else
				{
					_JobId = 0;
				}

				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		protected EmployeePaymentTemplateLineJobAllocation(EmployeePaymentTemplateLineJobAllocation other)
			: this()
		{
			// Runs after this() has left the services and navigation fields null, so the copy
			// starts with no lazy loader or change detector of its own.
			CopyEntity(other);
		}

        /// <summary>
        /// Clones the current object.
        /// </summary>
        /// <returns></returns>
        public EmployeePaymentTemplateLineJobAllocation Clone()
        {
            return new EmployeePaymentTemplateLineJobAllocation(this);
        }

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        /// <summary>
        /// Only empty slots are filled, and a factory is called only for an empty slot, so an
        /// existing service is never replaced. To swap services, call ClearServices first.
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
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Writes the field directly, so no change events and no change detection follow.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

		/// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		/// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
    }
}
