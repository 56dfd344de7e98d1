/*
 * Stores one time allocation row, mapped to the EmployeePaymentEventTimeAllocation table, that
 * links a payment event to an optional timesheet entry and an optional activity slip along with a
 * decimal hours value. Every scalar setter follows the same order: compare with the current value,
 * raise PropertyChanging, store, raise PropertyChanged with the property name, then ask the
 * injected change detector to run. Navigation getters call the lazy loader and then the load
 * invoker before returning the backing field. Navigation setters copy the related entity's RealId
 * into the matching foreign key field. Services come from the two-argument constructor or from
 * SetServices, and ClearServices drops them again.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.API.Core;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Entity class which represents the entity 'EmployeePaymentEventTimeAllocation'.<br/><br/>
	/// Generated on 2026-06-12 15:55:43.
	/// </summary>
	[global::System.Serializable]
	[System.ComponentModel.DataAnnotations.Schema.Table("EmployeePaymentEventTimeAllocation")]
	public class EmployeePaymentEventTimeAllocation : VALNEVIK.Huxley.BusinessLayer.Core.DatabaseEntityBase, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.API.Core.ICloneable<EmployeePaymentEventTimeAllocation>
	{
		#region Private Variables
		private int _RecordID;
		/// <summary>
		/// Marked with Timestamp, so EF Core treats this column as a row version concurrency token
		/// rather than a value the code sets itself.
		/// </summary>
		private byte[] _ChangeCtr;
		private int _EmployeePaymentEventId;
		/// <summary>
		/// Both optional keys are nullable, so clearing their navigation properties stores null,
		/// whereas clearing BusinessEvent stores 0 in the non-nullable event id.
		/// </summary>
		private System.Nullable<int> _TimeSheetId;
		private System.Nullable<int> _ActivitySlipId;
		private decimal _HoursPaid;
		[NonSerialized]private ActivitySlip _ActivitySlip;
		/// <summary>
		/// Unlike the other two navigation fields, this one has no NonSerialized mark, so
		/// serializing an allocation also carries its parent event object.
		/// </summary>
		private EmployeePaymentEvent _BusinessEvent;
		[NonSerialized]private TimesheetEntry _TimesheetEntry;
		/// <summary>
		/// Service references are not serialized, so a deserialized instance has no lazy loading or
		/// change detection until SetServices is called.
		/// </summary>
		[NonSerialized]protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
		[NonSerialized]protected VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[NonSerialized]protected VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EmployeePaymentEventTimeAllocation" /> class.
		/// </summary>
		public EmployeePaymentEventTimeAllocation() : base()
		{
			_ActivitySlip = null;
			_BusinessEvent = null;
			_TimesheetEntry = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EmployeePaymentEventTimeAllocation" /> class using lazy loading and loadinvoker.
		/// </summary>
		public EmployeePaymentEventTimeAllocation(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Only the loader and invoker are set here, so ForceDetectChanges does nothing until
			// SetServices supplies a detector.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the RecordID. Primary key of this Entity.
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.RecordID'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		[MappedAttribute]
		public int RecordID
		{
			get { return _RecordID; }
			// Assigning the same key again raises no events and triggers no change detection.
			set { if (!_RecordID.Equals(value))
			{
				SendPropertyChanging();
				_RecordID = value;
				SendPropertyChanged("RecordID");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the ChangeCtr. 
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.ChangeCtr'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		[MappedAttribute]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			// Byte arrays are compared by reference, so assigning a new array with identical bytes
			// still counts as a change and raises events.
			set { if (_ChangeCtr != value)
			{
				SendPropertyChanging();
				_ChangeCtr = value;
				SendPropertyChanged("ChangeCtr");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the EmployeePaymentEventId. 
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.EmployeePaymentEventId'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EmployeePaymentEventId")]
		[MappedAttribute]
		public int EmployeePaymentEventId
		{
			get { return _EmployeePaymentEventId; }
			set { if (!_EmployeePaymentEventId.Equals(value))
			{
				SendPropertyChanging();
				_EmployeePaymentEventId = value;
				SendPropertyChanged("EmployeePaymentEventId");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the TimeSheetId. 
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.TimeSheetId'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("TimeSheetId")]
		[MappedAttribute]
		public System.Nullable<int> TimeSheetId
		{
			get { return _TimeSheetId; }
			// Nullable Equals treats null and null as equal, while null and 5 differ, so moving
			// between null and a value always notifies.
			set { if (!_TimeSheetId.Equals(value))
			{
				SendPropertyChanging();
				_TimeSheetId = value;
				SendPropertyChanged("TimeSheetId");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the ActivitySlipId. 
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.ActivitySlipId'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ActivitySlipId")]
		[MappedAttribute]
		public System.Nullable<int> ActivitySlipId
		{
			get { return _ActivitySlipId; }
			set { if (!_ActivitySlipId.Equals(value))
			{
				SendPropertyChanging();
				_ActivitySlipId = value;
				SendPropertyChanged("ActivitySlipId");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Gets or sets the HoursPaid. 
		///<br />Mapped to column 'EmployeePaymentEventTimeAllocation.HoursPaid'
		/// </summary>
		[global::System.ComponentModel.DataAnnotations.Schema.Column("HoursPaid")]
		[MappedAttribute]
		public decimal HoursPaid
		{
			get { return _HoursPaid; }
			set { if (!_HoursPaid.Equals(value))
			{
				try
				{
					// This is only a range check: the conversion to precision 19 and scale 6
					// throws when the value does not fit, which leaves 13 digits before the point.
					// The converted result is discarded, so the field keeps the value exactly as
					// passed.
					System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
				}
				catch (Exception exc)
				{
					// The exception is thrown before PropertyChanging, so a rejected value leaves
					// the field unchanged and raises no events. The original error becomes the
					// inner exception.
					throw new HuxleyDataException(ExceptionCodes.DataRequiredValueOutOfRange, exc);
				}

				SendPropertyChanging();
				_HoursPaid = value;
				SendPropertyChanged("HoursPaid");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Sets the ActivitySlip. 
		///<br />Mapped to foreign key on column 'EmployeePaymentEventTimeAllocation.ActivitySlipId'
		/// </summary>
		[MappedAttribute]
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.ActivitySlip ActivitySlip
		{
			// The loader fills _ActivitySlip first, so the invoker receives the loaded value,
			// which may still be null.
			get { _LazyLoader?.Load(this, "ActivitySlip"); _LoadInvoker?.Invoke(_ActivitySlip); return _ActivitySlip; }
			set { if (!ReferenceEquals(_ActivitySlip, value))
			{
				SendPropertyChanging();
				_ActivitySlip = value;
				SendPropertyChanged("ActivitySlip");

				// The backing key field is written directly, so no PropertyChanged event is raised
				// for ActivitySlipId itself; only ActivitySlip is announced.
				if (!ReferenceEquals(value, null)) { _ActivitySlipId = ((IEntityServices)value).RealId; }
				else { _ActivitySlipId = null; }
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Sets the BusinessEvent. 
		///<br />Mapped to foreign key on column 'EmployeePaymentEventTimeAllocation.EmployeePaymentEventId'
		/// </summary>
		[MappedAttribute]
		public global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEvent BusinessEvent
		{
			get { _LazyLoader?.Load(this, "BusinessEvent"); _LoadInvoker?.Invoke(_BusinessEvent); return _BusinessEvent; }
			set { if (!ReferenceEquals(_BusinessEvent, value))
			{
				// The old parent is captured so that this allocation can be removed from that
				// parent's collection before it joins the new one.
				global::VALNEVIK.Huxley.BusinessLayer.Entities.EmployeePaymentEvent old = _BusinessEvent;

				SendPropertyChanging();
				if (old != null)
				{
					// The field is cleared before Remove runs. If removal writes back to
					// BusinessEvent, the setter then sees no change and returns instead of
					// recursing.
					_BusinessEvent = null;
					old.EmployeePaymentEventTimeAllocation.Remove(this);
				}
				_BusinessEvent = value;
				if (!ReferenceEquals(value, null))
				{
					// The parent's collection is updated before the key is synced, and
					// PropertyChanged is raised only after both sides agree. The other navigation
					// setters raise their event before syncing the key.
					value.EmployeePaymentEventTimeAllocation.Add(this);
					_EmployeePaymentEventId = ((IEntityServices)value).RealId;
				}
				else
				{
					// The event id is non-nullable, so a detached allocation records 0 as its
					// parent.
					_EmployeePaymentEventId = 0;
				}
				SendPropertyChanged("BusinessEvent");
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		/// <summary>
		/// Sets the TimesheetEntry. 
		///<br />Mapped to foreign key on column 'EmployeePaymentEventTimeAllocation.TimeSheetId'
		/// </summary>
		[MappedAttribute]
		private global::VALNEVIK.Huxley.BusinessLayer.Entities.TimesheetEntry TimesheetEntry
		{
			get { _LazyLoader?.Load(this, "TimesheetEntry"); _LoadInvoker?.Invoke(_TimesheetEntry); return _TimesheetEntry; }
			set { if (!ReferenceEquals(_TimesheetEntry, value))
			{
				SendPropertyChanging();
				_TimesheetEntry = value;
				SendPropertyChanged("TimesheetEntry");

				if (!ReferenceEquals(value, null)) { _TimeSheetId = ((IEntityServices)value).RealId; }
				else { _TimeSheetId = null; }
				((IEntityServices)this).ForceDetectChanges();
			} }
		}

		#endregion
		#region IEntityServices implementation

		/// <summary>
		/// Other entities' navigation setters read this value to fill their foreign keys. It is
		/// simply the current primary key, so it is 0 until a key is assigned.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}

		#endregion

		#region INotifyPropertyChanged implementation

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// One shared instance with an empty property name is used, so PropertyChanging subscribers
		/// are never told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		/// <summary>
		/// Only empty slots are filled, so services passed to the constructor survive, and each
		/// factory runs only when its slot is null.
		/// </summary>
		void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			if (_LazyLoader == null) { _LazyLoader = lazyLoader(); }
			if (_LoadInvoker == null) { _LoadInvoker = loadInvoker(); }
			if (_ForceDetectChanges == null) { _ForceDetectChanges = forceDetectChanges(); }
		}

		/// <summary>
		/// After clearing, navigation getters return the fields as they are without loading
		/// anything, and ForceDetectChanges becomes a no-op.
		/// </summary>
		void IEntityServices.ClearServices()
		{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			_ForceDetectChanges?.ForceDetectChanges();
		}

		/// <summary>
		/// The key is zeroed directly, bypassing RecordID's setter, so no change events fire and no
		/// change detection is requested.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#region Protected Constructors
		/// <summary>
		/// Protected constructor to create a copy of the entity object.
		/// </summary>
		/// <param name="other">The source object to copy from.</param>
		protected EmployeePaymentEventTimeAllocation(EmployeePaymentEventTimeAllocation other) : this()
		{
			// The parameterless constructor runs first, so the navigation fields start as null
			// before the copy is made.
			this.CopyEntity(other);
		}
		#endregion

		#region ICloneable implementation

		/// <summary>
		/// Creates a deep copy of the current entity object.
		/// </summary>
		/// <returns> A copy of the entity object.</returns>
		public EmployeePaymentEventTimeAllocation Clone()
		{
			// The copy is always a new instance built by the protected constructor, never this
			// object.
			EmployeePaymentEventTimeAllocation clone = new EmployeePaymentEventTimeAllocation(this);
			return clone;
		}
		#endregion

	}

}
