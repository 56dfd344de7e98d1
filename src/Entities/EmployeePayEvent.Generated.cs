/*
 * Maps one row of the EmployeePayEvent table and tracks its own edits. Each mapped property's
 * setter does nothing when the value is unchanged. Otherwise it validates the value, raises
 * PropertyChanging, stores it, raises PropertyChanged and then calls the injected change detector,
 * in that order. The lazy loader, load invoker and change detector come from the constructor or
 * from SetServices, and ClearServices removes them. The EmployeePaymentEvent navigation keeps the
 * parent's EmployeePayEvent collection and the EmployeePaymentEventId foreign key in step with the
 * reference.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Security.Cryptography;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.Metadata;
	using Microsoft.EntityFrameworkCore.Storage;
	using Microsoft.EntityFrameworkCore.ValueGeneration;
	using Newtonsoft.Json;
	using VALNEVIK.Huxley.API;
	
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.BusinessLayer;
	using VALNEVIK.Huxley.DataAccessLayer;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.Utilities.Context;

	/// <summary>
	/// Entity class which represents the entity 'EmployeePayEvent'.<br/><br/>
	/// </summary>
	[Serializable]
	[Table("EmployeePayEvent")]
	public class EmployeePayEvent : IBusinessEntity, ISapiEmployeePayEvent
	{
		#region Member Variables
		/// <summary>
		/// Backs the RecordID key. IEntityServices.RealId returns it, and ResetEntityId zeroes it
		/// without going through the setter.
		/// </summary>
		private int _RecordID;
		private byte[] _ChangeCtr;
		/// <summary>
		/// Besides its own property, the EmployeePaymentEvent setter writes this field directly, so
		/// those writes raise only that navigation's events.
		/// </summary>
		private int _EmployeePaymentEventId;
		private System.Guid _PayrunId;
		private System.DateTime _CreationDate;
		private string _ProcessUser;
		private System.DateTime? _ProcessDate;
		private string _EventType;
		private bool _IsAdjustment;
		private decimal? _FinalPayNormalGrossPay;
		private EmployeePaymentEvent _EmployeePaymentEvent;
		/// <summary>
		/// The three service fields are not serialized, so a deserialized copy has none until
		/// SetServices fills them again.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// A single instance shared by every PropertyChanging raise in every entity of this class,
		/// so raising the event allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#endregion

		public EmployeePayEvent()
		{
			// Chained to by the service constructor, so the navigation field is initialised before
			// any services are stored.
			InitClassMembers();
		}

		public EmployeePayEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
		{
			// Only the loader and invoker are set here. _ForceDetectChanges stays null until
			// SetServices, so until then setters raise events but trigger no change detection.
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Properties

		#region RecordID

	    /// <summary>
			/// Gets or sets the RecordID field. This field is part of the PK fields in the table 'EmployeePayEvent'.
			/// </summary>
			[Column("RecordID")]
			[Mapped]
			[Key]
			public int RecordID
			{
				get { return _RecordID; }
				set
				{
				    // When the value is equal, the setter returns early: it raises no events and
				    // does not call ForceDetectChanges.
				    if (_RecordID != value)
					{
						SendPropertyChanging();
					    _RecordID = value;
					    // PropertyChanged is raised after the write, so handlers read the new
					    // value. ForceDetectChanges runs last, once both events have fired.
					    SendPropertyChanged("RecordID");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region ChangeCtr

	    /// <summary>
			/// Gets or sets the ChangeCtr field.<br/><br/>
			/// </summary>
			[Column("ChangeCtr")]
			[Mapped]
			[Timestamp]
			public byte[] ChangeCtr
			{
				get { return _ChangeCtr; }
				set
				{
				    // For byte[] the != test compares references. Assigning a new array with
				    // identical bytes still counts as a change and raises both events.
				    if (_ChangeCtr != value)
					{
						SendPropertyChanging();
					    _ChangeCtr = value;
					    SendPropertyChanged("ChangeCtr");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region EmployeePaymentEventId

	    /// <summary>
			/// Gets or sets the EmployeePaymentEventId field.<br/><br/>
			/// </summary>
			[Column("EmployeePaymentEventId")]
			[Mapped]
			public int EmployeePaymentEventId
			{
				get { return _EmployeePaymentEventId; }
				set
				{
				    if (_EmployeePaymentEventId != value)
					{
						SendPropertyChanging();
					    _EmployeePaymentEventId = value;
					    SendPropertyChanged("EmployeePaymentEventId");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region PayrunId

	    /// <summary>
			/// Gets or sets the PayrunId field.<br/><br/>
			/// </summary>
			[Column("PayrunId")]
			[Mapped]
			public System.Guid PayrunId
			{
				get { return _PayrunId; }
				set
				{
				    if (_PayrunId != value)
					{
						SendPropertyChanging();
					    _PayrunId = value;
					    SendPropertyChanged("PayrunId");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region CreationDate

	    /// <summary>
			/// Gets or sets the CreationDate field.<br/><br/>
			/// </summary>
			[Column("CreationDate", TypeName = "datetime")]
			[Mapped]
			public System.DateTime CreationDate
			{
				get { return _CreationDate; }
				set
                {
				    if (_CreationDate != value)
                    {
                        // The value must lie within SqlDateTime's range, 1753-01-01 to 9999-12-31.
                        // For example, assigning DateTime.MinValue (year 1) throws before any
                        // event is raised and leaves the old value in place. The default field
                        // value is never checked, because this test runs only on assignment.
                        if (value < (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue) {
                            throw new HuxleyDataException(ExceptionCodes.InvalidField, "Invalid Date", value);
                        }


						SendPropertyChanging();
					    _CreationDate = value;
					    SendPropertyChanged("CreationDate");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region ProcessUser

	    /// <summary>
			/// Gets or sets the ProcessUser field.<br/><br/>
			/// </summary>
			[Column("ProcessUser")]
			[Mapped]
			[StringLength(255)]
			public string ProcessUser
			{
				get { return _ProcessUser; }
				set
				{
				    if (_ProcessUser != value)
					{
						SendPropertyChanging();
					    _ProcessUser = value;
					    SendPropertyChanged("ProcessUser");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region ProcessDate

	    /// <summary>
			/// Gets or sets the ProcessDate field.<br/><br/>
			/// </summary>
			[Column("ProcessDate", TypeName = "datetime")]
			[Mapped]
			public System.DateTime? ProcessDate
			{
				get { return _ProcessDate; }
				set
                {
				    if (_ProcessDate != value)
                    {
                        // Null is accepted without a range check; a non-null value must lie within
                        // the same SqlDateTime bounds as CreationDate.
                        if(value != null) {
                            if (value.Value < (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue) {
                                throw new HuxleyDataException(ExceptionCodes.InvalidField, "Invalid Date", value);
                            }

                        }

						SendPropertyChanging();
					    _ProcessDate = value;
					    SendPropertyChanged("ProcessDate");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region EventType

	    /// <summary>
			/// Gets or sets the EventType field.<br/><br/>
			/// </summary>
			[Column("EventType")]
			[Mapped]
			[StringLength(255)]
			public string EventType
			{
				get { return _EventType; }
				set
				{
				    if (_EventType != value)
					{
						SendPropertyChanging();
					    _EventType = value;
					    SendPropertyChanged("EventType");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region IsAdjustment

	    /// <summary>
			/// Gets or sets the IsAdjustment field.<br/><br/>
			/// </summary>
			[Column("IsAdjustment")]
			[Mapped]
			public bool IsAdjustment
			{
				get { return _IsAdjustment; }
				set
				{
				    if (_IsAdjustment != value)
					{
						SendPropertyChanging();
					    _IsAdjustment = value;
					    SendPropertyChanged("IsAdjustment");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region FinalPayNormalGrossPay

	    /// <summary>
			/// Gets or sets the FinalPayNormalGrossPay field.<br/><br/>
			/// </summary>
			[Column("FinalPayNormalGrossPay")]
			[Mapped]
			public decimal? FinalPayNormalGrossPay
			{
				get { return _FinalPayNormalGrossPay; }
				set
                {
				    if (_FinalPayNormalGrossPay != value)
                    {
                        if(value != null) {
                            try {
                                // This is only a fit test against precision 19, scale 3, which
                                // leaves 16 digits before the point. For example, 10^17 has 18
                                // integer digits and fails. The converted result is discarded, so
                                // the stored value is exactly what was assigned.
                                System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 3);
                            }
                            catch(Exception ex) {
                                // Any failure from the conversion is wrapped as an InvalidField
                                // HuxleyDataException, and the field keeps its previous value.
                                throw new HuxleyDataException(ExceptionCodes.InvalidField, ex);
                            }
                        }

						SendPropertyChanging();
					    _FinalPayNormalGrossPay = value;
					    SendPropertyChanged("FinalPayNormalGrossPay");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		#region EmployeePaymentEvent

	    /// <summary>
			/// Gets or sets the EmployeePaymentEvent object for this EmployeePayEvent, which has a mandatory relationship with this entity. <br/><br/>
			/// </summary>
			[Mapped]
			public EmployeePaymentEvent EmployeePaymentEvent
			{
				get
                {
                    // Every read asks the loader to load the navigation, not only the first read.
                    if(_LazyLoader != null) {
				        _LazyLoader.Load(this, "EmployeePaymentEvent");
                    }

                    // The invoker receives the current reference after any load, and it may be
                    // null.
                    _LoadInvoker?.Invoke(_EmployeePaymentEvent);

					return _EmployeePaymentEvent;
				}
				set
				{
				    var previousValue = _EmployeePaymentEvent;
				    // Casting to object forces a reference comparison, so any equality overload on
				    // the entity does not decide whether this counts as a change.
				    if((object)previousValue != (object)value)
					{
						SendPropertyChanging();
						if(previousValue != null) { 
						    // The field is cleared before the entity is removed from the old
						    // parent's collection, so during that removal this entity already
						    // reports no parent.
						    _EmployeePaymentEvent = null;
						    previousValue.EmployeePayEvent.Remove(this);
						}
					    _EmployeePaymentEvent = value;
					    if(value != null)
						{
							// Adding this entity to the new parent's collection keeps both sides
							// of the relationship consistent.
							value.EmployeePayEvent.Add(this);
							// The foreign key copies the parent's RealId at the moment of
							// assignment. A later change to the parent's id is not propagated by
							// this setter.
							_EmployeePaymentEventId = ((IEntityServices)value).RealId;
						}
						else
						{
                            // Setting the parent to null resets the foreign key to 0.
                            _EmployeePaymentEventId = default;
						}
						SendPropertyChanged("EmployeePaymentEvent");
						((IEntityServices)this).ForceDetectChanges();
					}
				}
			}
		#endregion

		/// <summary>
		/// Returns the mapped key field, not the unmapped Id or RecordId auto-properties, which are
		/// separate storage.
		/// </summary>
		int IEntityServices.RealId
		{
			get { return _RecordID; }
		}
		#endregion

		#region Custom Property Hashtable Setup

		#endregion

		/// <summary>
		/// Handlers are not serialized, so a deserialized copy starts with no subscribers.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// With no subscribers, the setter just stores the value and calls ForceDetectChanges.
			if(PropertyChanging != null)
				PropertyChanging(this, emptyChangingEventArgs);
		}
			
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// Unlike PropertyChanging, this raise creates new args carrying the name of the
			// property that changed.
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
				

		#region Custom Entity Code

		#endregion Custom Entity Code

		#region Class Member Initialization

		/// <summary>
		/// The constructor's only initialisation step; the other fields keep their type defaults.
		/// </summary>
		private void InitClassMembers()
		{
            _EmployeePaymentEvent = null;
	    }

		#endregion

		#region Custom OnValidate
		#endregion
		
		#region IEntityServices Implementation
		
		void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
		{
			// Each slot is filled only while it is null, so a loader or invoker passed to the
			// constructor is kept. A factory is invoked only for a slot that is still empty.
			if(_LazyLoader == null) {
				_LazyLoader = lazyLoader();
			}

			if(_LoadInvoker == null) {
				_LoadInvoker = loadInvoker();
			}

			if(_ForceDetectChanges == null) {
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		void IEntityServices.ClearServices()
		{
			// After clearing, setters still validate and raise events, but navigation reads no
			// longer lazy-load and no change detection is requested.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			// Without a detector this call does nothing, so edits rely on whatever change tracking
			// the context performs itself.
			if(_ForceDetectChanges != null) {
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		void IEntityServices.ResetEntityId()
		{
			// Writes the field directly, so no events are raised and no change detection is
			// triggered.
			_RecordID = default;
		}

		#endregion

		#region Interface Implementation

		public bool Equals(IDomainObject other)
		{
			return false;
		}

		/// <summary>
		/// The Id is used as a unique identifier for IAggregateRoot entities. Certain ORMs (eg EF Core) use the primary key as the identifier but LLBLGen does not.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Identifies whether the entity has/should be written to db (true) or merely a stub class (false). Called "Stub Class" in older implementations.
		/// </summary>
		public bool IsNew { get; set; }

		/// <summary>
		/// PK of an entity. To match the field name expected in RemoteAdapter this is called RecordId, thou not C# style.
		/// </summary>
		public int RecordId { get; set; }

		/// <summary>
		/// An explicit interface property with its own storage. It does not read or write the
		/// mapped EmployeePaymentEvent navigation and performs no lazy load.
		/// </summary>
		IEmployeePaymentEvent IEmployeePayEvent.EmployeePaymentEvent { get; set; }

#pragma warning disable 67
		/// <inheritdoc />
		public event PropertyChangedEventHandler ObjectPropertyChanged;
#pragma warning restore 67

		#endregion
	}
}
