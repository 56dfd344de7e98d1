/*
 * Defines the root entity for every payroll detail line kind, stored in the
 * EmployeePayrollDetailsLine table with Type as the discriminator column. It holds the key, the
 * ChangeCtr concurrency stamp, the nullable Amount and the link to the parent
 * EmployeePayrollDetails. It also owns the PropertyChanging and PropertyChanged events that
 * subclass setters raise through SendPropertyChanging and SendPropertyChanged. The lazy loader,
 * load invoker and change detector arrive through the loader constructor or SetServices, and each
 * use checks for null. Setters follow one order: skip equal values, notify changing, store, notify
 * changed, force change detection.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.AttributeValidation;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using ISAPIEmployeePayrollDetailsLineBase = VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePayrollDetailsLineBase;
using IBusinessObject = VALNEVIK.Huxley.API.Core.IBusinessObject;
using VALNEVIK.Huxley.Utilities.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;

using ILazyLoader = Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader;
using IEntity = VALNEVIK.Huxley.Utilities.Context.IEntity;
using IEntityServices = VALNEVIK.Huxley.Utilities.Context.IEntityServices;
using IForceDetectChanges = VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges;
using IBusinessEntity = VALNEVIK.Huxley.Utilities.Context.IBusinessEntity;
using ILoadInvoker = VALNEVIK.Huxley.Utilities.Context.ILoadInvoker;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
   ///<summary>
   /// Base for EmployeePayrollDetailsLineBase
   ///</summary>
   [Table("EmployeePayrollDetailsLine")]
	[Serializable]
   public partial class EmployeePayrollDetailsLineBase : Core.BusinessObject,
					ISAPIEmployeePayrollDetailsLineBase
                           , IEmployeePayrollDetailsLineBase
                           , IBusinessEntity
	{


      /// <summary>
      /// Field-level NonSerialized keeps subscribers out of the entity's serialized state.
      /// </summary>
      [field: NonSerialized]
      public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
      [field: NonSerialized]
      public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

      [NonSerialized] 
      public static IEnumerable<int> EmployeePayrollDetailsLineBase_TypeIds = new List<int>() { 1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17 };
		 /// <summary>
		 /// One shared instance is reused by every PropertyChanging event, so listeners always
		 /// receive String.Empty as the property name.
		 /// </summary>
		 private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Protected because subclass constructors overwrite _Type, while ResetEntityId and RealId
		/// work on _RecordID directly.
		/// </summary>
		protected int _RecordID;
		private byte[] _ChangeCtr;
		protected int _Type;
		private int _EmployeePayrollDetailsId;
		private System.Nullable<decimal> _Amount;
		private EmployeePayrollDetails _EmployeePayrollDetails;

      /// <summary>
      /// The services are NonSerialized, so a deserialized line starts without them until
      /// SetServices supplies new ones.
      /// </summary>
      [NonSerialized]
      protected ILazyLoader _LazyLoader;

      [NonSerialized]
      protected ILoadInvoker _LoadInvoker;

      [NonSerialized]
	  protected IForceDetectChanges _ForceDetectChanges;

	    private void OnCreated()
	    {
         PropertyChanged += this.OnPropertyChangedEvent;
	    }

	    public EmployeePayrollDetailsLineBase() : base()
	    {
	      
		_EmployeePayrollDetails = null;
		// Subclass constructors run after this one and replace this value with their own
		// discriminator.
		this._Type = (int)KnownEmployeePayrollDetailsLineTypes.Base;
	      OnCreated();
	    }

	    public EmployeePayrollDetailsLineBase(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
	    {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
	    }

		[Mapped]
		[System.ComponentModel.DataAnnotations.Key] // Used for EF Database First Context
		[Column("RecordID")]
		public int RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if (_RecordID != value)
				{
					this.SendPropertyChanging();
					_RecordID = value; 
					this.SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				// Compares array references, so a new array with identical bytes still counts as a
				// change.
				if (_ChangeCtr != value)
				{
               		   
					this.SendPropertyChanging();
					_ChangeCtr = value; 
					this.SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Type")]
		public int Type
		{
			get
			{
					return _Type;
			}
			set
			{
				// The discriminator cannot be changed here. Writing the current value does
				// nothing, and any other value throws with that value attached, so an
				// HourlyWagesLine always keeps the HourlyWagesLine type.
				if (_Type != value)
				{
				throw new HuxleyDataException(ExceptionCodes.HUX_DataException_InvalidDiscriminatorValue, 
                                              "Invalid Discriminator Value", new object[] { value });
				}
			}
		}

		[Mapped]
		[Column("EmployeePayrollDetailsId")]
		public int EmployeePayrollDetailsId
		{
			get
			{
				return _EmployeePayrollDetailsId;
			}
			set
			{
				if (_EmployeePayrollDetailsId != value)
				{
					this.SendPropertyChanging();
					_EmployeePayrollDetailsId = value; 
					this.SendPropertyChanged("EmployeePayrollDetailsId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		[Column("Amount")]
		public System.Nullable<decimal> Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				if (_Amount != value)
				{
                     try
                     {
							// Null skips the precision check. A non-null value must fit
							// decimal(19,6), that is at most 13 digits before the point, or
							// HuxleyDataException is thrown before anything changes.
							if (value != null)
							{
								var sqlDecimal = new SqlDecimal(value.Value);
								SqlDecimal.ConvertToPrecScale(sqlDecimal, 19, 6);
							}
                     }
                     catch (Exception ex)
                     {
							throw new HuxleyDataException(ExceptionCodes.HUX_DataException_InvalidDecimalValue, ex);	
                     }

               	   
					this.SendPropertyChanging();
					_Amount = value; 
					this.SendPropertyChanged("Amount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		[Mapped]
		public EmployeePayrollDetails EmployeePayrollDetails
		{
			get
			{
				 _LazyLoader?.Load(this, "EmployeePayrollDetails");
				 _LoadInvoker?.Invoke(this._EmployeePayrollDetails);
               
				return _EmployeePayrollDetails;
			} 
			set
			{
				// Keeps both sides of the parent link in step: the line leaves the old parent's
				// EmployeePayrollDetailsLine collection and joins the new one's.
				var orig = this._EmployeePayrollDetails;
				if (orig != value)
				{
					this.SendPropertyChanging();
					if (orig != null)
					{
					// Cleared before Remove, so while the old parent's collection changes, this
					// line no longer points at that parent.
					this._EmployeePayrollDetails = null;
						orig.EmployeePayrollDetailsLine.Remove(this);
					}
					this._EmployeePayrollDetails = value;
				if (value != null)
				{
					value.EmployeePayrollDetailsLine.Add(this);
					// Unlike the category setters in the subclasses, the id is updated before the
					// changed notification. RealId 15 gives EmployeePayrollDetailsId 15, and null
					// gives 0.
					this._EmployeePayrollDetailsId = ((IEntityServices)value).RealId;
				}
				else
				{
					this._EmployeePayrollDetailsId = 0;
				}
					this.SendPropertyChanged("EmployeePayrollDetails");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Fills only the services still missing: existing ones are kept, and a factory is invoked
        /// only when its field is null.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
			{
				if (_LazyLoader == null)
					_LazyLoader = lazyLoader();
				if (_LoadInvoker == null)
					_LoadInvoker = loadInvoker();
				if (_ForceDetectChanges == null)
					_ForceDetectChanges = forceDetectChanges();
			}

			/// <summary>
			/// After this, lazy loading, load invocation and forced change detection all become
			/// no-ops until SetServices runs again.
			/// </summary>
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
			/// Writes the field directly, bypassing the RecordID setter, so no notifications or
			/// change detection occur.
			/// </summary>
			void IEntityServices.ResetEntityId()
			{
				 _RecordID = 0;
			}

		/// <summary>
		/// Returns the raw key field. Navigation setters in this hierarchy read RealId from the
		/// related entity to fill their foreign key fields.
		/// </summary>
		int IEntityServices.RealId
		{
			get
				{
						return _RecordID;
				}
		}
		#pragma warning restore

		public override int Id
		{
			get
			{
				return RecordID;
			}
		}

	    /// <summary>
	    /// Runs the default constructor first, so the handler is hooked and the Base discriminator
	    /// set before Copy.
	    /// </summary>
	    protected EmployeePayrollDetailsLineBase(EmployeePayrollDetailsLineBase source) : this()
	    {
	      Copy(source);
	    }

	    protected new void Copy(EmployeePayrollDetailsLineBase source)
	    {
			CopyEntity(source);
	    }

	    /// <summary>
	    /// Always throws here; the concrete line classes override it with their own copy
	    /// constructors.
	    /// </summary>
	    public virtual ISAPIEmployeePayrollDetailsLineBase Clone()
	    {
	      throw new NotSupportedException("EmployeePayrollDetailsLineBase clone not supported");
	    }


	}
	#pragma warning restore
}
