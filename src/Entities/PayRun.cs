/*
 * PayRun is a persisted pay-run record holding the pay date, period dates, standard and
 * leave-in-advance periods, and optional links to an employee card and an employee filter, plus a
 * set of timesheet selections. Scalar setters validate against SQL column limits, raise change
 * events and then ask the injected change-detection service to re-scan. Navigation getters first
 * let the injected lazy loader and load invoker act, then return the backing field. A
 * LineCollectionFacet wraps the timesheet selections and exposes them as Lines. Insert, update,
 * delete and attach handling combines the base object, that facet and the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.Utilities;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// The injected services and the Card reference are excluded from serialization, so after
	/// deserialization they are null until SetServices runs again; the filter and the timesheet set
	/// travel with the object.
	/// </summary>
	[System.Serializable]
	[Table("PayRun")]
	public class PayRun : BusinessObject, IEntityServices, ISAPIPayRun, ILineCollection<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>, ILineCollection
    {
		private int _RecordID;
		private byte[] _ChangeCtr;
		private System.DateTime _PayDate;
		private System.DateTime _PayPeriodStart;
		private System.DateTime _PayPeriodEnd;
		private decimal _StandardPayPeriod;
		private decimal _LeaveInAdvancePeriod;
		private System.Nullable<int> _EmployeeId;
		private bool _PayLeaveInAdvance;
		private System.Nullable<int> _ProcessPayrollEmployeeFilterId;

		[NonSerialized]
		private Card _Card;
		private ProcessPayrollEmployeeFilter _ProcessPayrollEmployeeFilter;
		private ICollection<PayRunTimesheetSelection> _PayRunTimesheetSelection;

		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// The facet is given delegates rather than the collection itself, so it always reads
		/// whatever PayRunTimesheetSelection currently holds, even after the setter replaces it.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += OnPropertyChangedEvent;
			_lineCollectionFacet = new LineCollectionFacet<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>(this, () => this.PayRunTimesheetSelection, () => this.DirtyPropertyNames);
		}

		public PayRun()
		{
			_Card = null;
			
			_ProcessPayrollEmployeeFilter = null;
			
			// The set calls attach or detach as items are added or removed, so each selection's
			// PayRun back-reference follows its membership.
			_PayRunTimesheetSelection = new NotifyingHashSet<PayRunTimesheetSelection>(this, attach_PayRunTimesheetSelection, detach_PayRunTimesheetSelection);
						
			OnCreated();
		}

		/// <summary>
		/// Only the loader and invoker are supplied here; _ForceDetectChanges stays null until
		/// SetServices, so setters skip change detection until then.
		/// </summary>
		public PayRun(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Object Model
		#region Simple Scalar Properties

		[MappedAttribute()]
		[Key]
		[Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				{
					// Every scalar setter follows this order: an equal value does nothing;
					// otherwise Changing is raised before the write, Changed after, and then
					// change detection runs.
					if (_RecordID != value)
					{
						SendPropertyChanging();
						_RecordID = value;	
						SendPropertyChanged("RecordID");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Timestamp]
		[Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				{
					// Arrays compare by reference, so assigning a new array with the same bytes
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
		}
		
		[MappedAttribute()]
		[Column("PayDate", TypeName="datetime")]
		public System.DateTime PayDate
		{
			get { return _PayDate; }
			set
			{
				{
					if (_PayDate != value)
					{
						// SQL datetime only covers 1753-01-01 to 9999-12-31, so default(DateTime)
						// throws. The check runs only on a real change, so assigning
						// DateTime.MinValue to a fresh object, whose field already holds it,
						// passes silently.
						if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
						{
							throw new HuxleyDataException(ExceptionCodes.GenericPropertyValidationError, "Invalid Date", new object[] {value});
						}
						SendPropertyChanging();
						_PayDate = value;	
						SendPropertyChanged("PayDate");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("PayPeriodStart", TypeName="datetime")]
		public System.DateTime PayPeriodStart
		{
			get { return _PayPeriodStart; }
			set
			{
				{
					if (_PayPeriodStart != value)
					{
						if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
						{
							throw new HuxleyDataException(ExceptionCodes.GenericPropertyValidationError, "Invalid Date", new object[] {value});
						}
						SendPropertyChanging();
						_PayPeriodStart = value;	
						SendPropertyChanged("PayPeriodStart");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("PayPeriodEnd", TypeName="datetime")]
		public System.DateTime PayPeriodEnd
		{
			get { return _PayPeriodEnd; }
			set
			{
				{
					if (_PayPeriodEnd != value)
					{
						if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
						{
							throw new HuxleyDataException(ExceptionCodes.GenericPropertyValidationError, "Invalid Date", new object[] {value});
						}
						SendPropertyChanging();
						_PayPeriodEnd = value;	
						SendPropertyChanged("PayPeriodEnd");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("StandardPayPeriod")]
		public decimal StandardPayPeriod
		{
			get { return _StandardPayPeriod; }
			set
			{
				{
					if (_StandardPayPeriod != value)
					{
						try
						{
							// The converted result is discarded; the call only tests that the
							// value fits precision 19, scale 6, leaving at most 13 digits before
							// the point, and any failure is rethrown as HuxleyDataException.
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
						}
						catch(Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.GenericPropertyValidationError, e);
						}
						
						SendPropertyChanging();
						_StandardPayPeriod = value;	
						SendPropertyChanged("StandardPayPeriod");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("LeaveInAdvancePeriod")]
		public decimal LeaveInAdvancePeriod
		{
			get { return _LeaveInAdvancePeriod; }
			set
			{
				{
					if (_LeaveInAdvancePeriod != value)
					{
						try
						{
							System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(value, 19, 6);
						}
						catch(Exception e)
						{
							throw new HuxleyDataException(ExceptionCodes.GenericPropertyValidationError, e);
						}
						
						SendPropertyChanging();
						_LeaveInAdvancePeriod = value;	
						SendPropertyChanged("LeaveInAdvancePeriod");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("EmployeeId")]
		public System.Nullable<int> EmployeeId
		{
			get { return _EmployeeId; }
			set
			{
				{
					if (_EmployeeId != value)
					{
						SendPropertyChanging();
						_EmployeeId = value;	
						SendPropertyChanged("EmployeeId");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("PayLeaveInAdvance")]
		public bool PayLeaveInAdvance
		{
			get { return _PayLeaveInAdvance; }
			set
			{
				{
					if (_PayLeaveInAdvance != value)
					{
						SendPropertyChanging();
						_PayLeaveInAdvance = value;	
						SendPropertyChanged("PayLeaveInAdvance");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		[MappedAttribute()]
		[Column("ProcessPayrollEmployeeFilterId")]
		public System.Nullable<int> ProcessPayrollEmployeeFilterId
		{
			get { return _ProcessPayrollEmployeeFilterId; }
			set
			{
				{
					if (_ProcessPayrollEmployeeFilterId != value)
					{
						SendPropertyChanging();
						_ProcessPayrollEmployeeFilterId = value;	
						SendPropertyChanged("ProcessPayrollEmployeeFilterId");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		}
		
		#endregion // Simple Scalar Properties
		#region Instance Set Properties

		/// <summary>
		/// Assigning a card writes _EmployeeId straight to the field, so no EmployeeId event is
		/// raised; only "Card" is announced. A null card clears EmployeeId.
		/// </summary>
		[MappedAttribute()]
		private Card Card
		{
			get
			{
				// Both services are null-conditional, so a detached object simply returns whatever
				// the field holds.
				_LazyLoader?.Load(this, "Card");
				_LoadInvoker?.Invoke(_Card);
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
					{
						_EmployeeId = ((IEntityServices)value).RealId;
					}
					else
					{
						_EmployeeId = default(System.Nullable<int>);
					} 
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		public ProcessPayrollEmployeeFilter ProcessPayrollEmployeeFilter
		{
			get
			{
				_LazyLoader?.Load(this, "ProcessPayrollEmployeeFilter");
				_LoadInvoker?.Invoke(_ProcessPayrollEmployeeFilter);
				return _ProcessPayrollEmployeeFilter;
			}

			set
			{
				// Both ends of the link are kept in step. The field is cleared before the old
				// filter's PayRun collection drops this object, so a callback that assigns null
				// back to this property finds the values equal and returns at once.
				var item = _ProcessPayrollEmployeeFilter;
				if (!ReferenceEquals(item, value))
				{
					SendPropertyChanging();
					if (item != null)
					{
						_ProcessPayrollEmployeeFilter = null;
						item.PayRun.Remove(this);
					}
					
					// The field is set before Add, so a callback assigning this same filter is
					// likewise a no-op. The foreign key is then taken from the filter's RealId.
					_ProcessPayrollEmployeeFilter = value; 
					if (value != null)
					{
						value.PayRun.Add(this);
						_ProcessPayrollEmployeeFilterId = ((IEntityServices)value).RealId;
					}
					else
					{
						_ProcessPayrollEmployeeFilterId = default(System.Nullable<int>);
					} 
					SendPropertyChanged("ProcessPayrollEmployeeFilter");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		#endregion // Instance Set Properties
		#region Collection Set Properties

		[MappedAttribute]
		public ICollection<PayRunTimesheetSelection> PayRunTimesheetSelection
		{
			get
			{
				_LazyLoader?.Load(this, "PayRunTimesheetSelection");
				_LoadInvoker?.Invoke(_PayRunTimesheetSelection);
				return _PayRunTimesheetSelection;
			}

			set
			{
				// Replacing the set raises no property events. Only a NotifyingHashSet gets
				// services injected; a collection of another type is stored as given.
				_PayRunTimesheetSelection = value;
				(value as NotifyingHashSet<PayRunTimesheetSelection>)?.InjectEntityServices(this);
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		#endregion	// Collection Set Properties
		#endregion	// Object Model

		#region IPropertyChanging and IPropertyChanged Implementation
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;
		/// <summary>
		/// One shared args object with an empty name is reused, so Changing events never say which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs _emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, _emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Attach and Detach Set Property methods

		/// <summary>
		/// Only Changing is raised here; the selection's own PayRun setter carries the rest of the
		/// update.
		/// </summary>
		private void attach_PayRunTimesheetSelection(PayRunTimesheetSelection entity)
		{
			SendPropertyChanging();
			entity.PayRun = this;
		}
		
		private void detach_PayRunTimesheetSelection(PayRunTimesheetSelection entity)
		{
			SendPropertyChanging();
			entity.PayRun = null;
		}
		
		
		#endregion // Attach and Detach Set Property methods

		#region IEntityServices implementation
		
		/// <summary>
		/// The raw RecordID, which stays 0 until a key is assigned.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		/// <summary>
		/// ??= keeps any service already present, and its factory is never invoked. To replace
		/// services, ClearServices must run first.
		/// </summary>
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			_LazyLoader ??= lazyLoader.Invoke();
			_LoadInvoker ??= loadInvoker.Invoke();
			_ForceDetectChanges ??= forceDetectChanges.Invoke();
		}

		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}
		
		/// <summary>
		/// Does nothing when no change-detection service has been injected.
		/// </summary>
		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}
		
		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no change events or change detection follow.
			_RecordID = default(int);
		}
		#endregion // IEntityServices implementation

	public override int Id
		{ 
			get 
			{ 
				return RecordID; 
			} 
		}
		
	      /// <summary>
	      /// Alias of PayDate, so the same date-range validation and events apply.
	      /// </summary>
	      [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("PayDate")]
	      public System.DateTime PaymentDate { get {return PayDate;} set{ PayDate = value;} }
		
	      /// <summary>
	      /// Plain auto-property with no mapping attributes and no change events.
	      /// </summary>
	      public Nullable<System.DateTime> TaxTableRevisionDate { get; set; }
		
	      /// <summary>
	      /// The setter uses an as-cast, so an IProcessPayrollEmployeeFilter that is not a
	      /// ProcessPayrollEmployeeFilter arrives as null and detaches the current filter.
	      /// </summary>
	      public VALNEVIK.Huxley.API.Entities.PayrollAU.IProcessPayrollEmployeeFilter Filter
	      {
	         get
	         {
	            return this.ProcessPayrollEmployeeFilter;
	         }
	         set 
	         {
	            this.ProcessPayrollEmployeeFilter = value as ProcessPayrollEmployeeFilter;
	         }
	      }
		
		IList<IPayRunTimesheetSelection> IPayRun.Lines
		{
			get { return this._lineCollectionFacet.Lines;  }
		}
		
		/// <summary>
		/// this() gives the copy its own empty set and facet. Copy then brings over entity data and
		/// a cloned filter. Finally the facet is rebuilt from the source's facet but bound to this
		/// object's collection and dirty names.
		/// </summary>
		protected PayRun(PayRun other)
			: this()
		{
			Copy(other);
			_lineCollectionFacet = new LineCollectionFacet<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>(other._lineCollectionFacet, this, () => this.PayRunTimesheetSelection, () => this.DirtyPropertyNames);
		}

		/// <summary>
		/// The initializer runs before every constructor body; OnCreated, or the copy constructor,
		/// then replaces this unbound facet.
		/// </summary>
		private LineCollectionFacet<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection> _lineCollectionFacet = new LineCollectionFacet<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>();
		
		/// <summary>
		/// Binary deserialization runs no constructor, so the facet's delegates are rebound here to
		/// this instance's collection and dirty-name list.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized()]
		private void OnDeserialized(StreamingContext context)
		{
			_lineCollectionFacet.InjectFuncDelegates(() => this.PayRunTimesheetSelection, () => this.DirtyPropertyNames);
		}

		/// <summary>
		/// Reading other's filter triggers its lazy load. The filter is cloned rather than shared
		/// and assigned through the property, so the clone lists this PayRun and
		/// ProcessPayrollEmployeeFilterId takes the clone's RealId.
		/// </summary>
		protected void Copy(PayRun other)
		{
			CopyEntity(other);
			if (other.ProcessPayrollEmployeeFilter != null)
			{
				this.ProcessPayrollEmployeeFilter = other.ProcessPayrollEmployeeFilter.Clone() as ProcessPayrollEmployeeFilter;
			}
		}
		
		/// <summary>
		/// Built by the copy constructor, so the result owns a separate filter clone.
		/// </summary>
		public ISAPIPayRun Clone()
		{
			return new PayRun(this);
		}
				
		EntityTrackingCollection<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection> ILineCollection<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>.Lines
		{
			get { return this._lineCollectionFacet.Lines; } 
		}
		
		IEntityTrackingCollection ILineCollection.Lines
		{
			// The non-generic Lines forwards to the typed one, so both return the same facet
			// collection.
			get { return ((ILineCollection<IPayRunTimesheetSelection, ISAPIPayRunTimesheetSelection, PayRunTimesheetSelection>)this).Lines;  }
		}
		
		
		//This method will handle all the preparation of the PayRun for Insert
		public override void PrepareForInsert()
		{
			// Order is base object, then timesheet lines, then the filter when present; a null
			// filter is skipped.
			base.PrepareForInsert();
			_lineCollectionFacet.PrepareForInsert();
			if (this.ProcessPayrollEmployeeFilter != null)
			{
				this.ProcessPayrollEmployeeFilter.PrepareForInsert();
			}
		}
		
		public override IEnumerable<IPersistable> GetListForAttach()
		{
			// When there is no filter, an empty list is concatenated, so callers always receive
			// base items followed by line items.
			return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach())
					.Concat(this.ProcessPayrollEmployeeFilter == null ? new List<IPersistable>() : this.ProcessPayrollEmployeeFilter.GetListForAttach());
		}

		public override IChangeList<IPersistable> GetChangeListForDelete()
		{
			// Filter delete changes are gathered first, left empty when there is no filter, then
			// merged into the base list, and the line changes are merged with that result.
			IChangeList<IPersistable> processPayrollEmployeeFilterChanges = new ChangeList<IPersistable>();
			if (this.ProcessPayrollEmployeeFilter != null)
			{
				processPayrollEmployeeFilterChanges = processPayrollEmployeeFilterChanges.MergeWith(this.ProcessPayrollEmployeeFilter.GetChangeListForDelete());
			}
			return _lineCollectionFacet.GetChangeListForDelete()
				.MergeWith(base.GetChangeListForDelete().MergeWith(processPayrollEmployeeFilterChanges));
		}
		
		public override void PrepareForUpdate()
		{
			// Same order as insert: base, lines, then the optional filter.
			base.PrepareForUpdate();
			_lineCollectionFacet.PrepareForUpdate();
			if (this.ProcessPayrollEmployeeFilter != null)
			{
				this.ProcessPayrollEmployeeFilter.PrepareForUpdate();
			}
		}

		public override IChangeList<IPersistable> GetChangeListForUpdate()
		{
			// Built the same way as the delete list: filter changes first, merged into the base
			// changes, and the line changes merged with that result.
			IChangeList<IPersistable> processPayrollEmployeeFilterChanges = new ChangeList<IPersistable>();
			if (this.ProcessPayrollEmployeeFilter != null)
			{
				processPayrollEmployeeFilterChanges = processPayrollEmployeeFilterChanges.MergeWith(this.ProcessPayrollEmployeeFilter.GetChangeListForUpdate());
			}
			return _lineCollectionFacet.GetChangeListForUpdate()
				.MergeWith(base.GetChangeListForUpdate().MergeWith(processPayrollEmployeeFilterChanges));
		}
	}
}
