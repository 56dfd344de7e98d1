/*
 * Maps one row of the EmployeePaymentSummary table to an Entity Framework Core entity that raises
 * change notifications and links to payroll details, ETP details, a session and a set of
 * reportable field lines. Each scalar setter skips equal values; otherwise it raises
 * PropertyChanging, stores the value, raises PropertyChanged with the property name, and asks the
 * injected change detector to run. Navigation getters first let the lazy loader and load invoker
 * act, then return the backing field. Navigation setters keep the matching foreign key id in step
 * with the referenced entity's RealId. The services come either from the second constructor or
 * from SetServices, and ClearServices drops them all.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Utilities.Context;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{

	using System;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	using System.Collections.Generic;
	using VALNEVIK.Huxley.Utilities.Collections;

	using Microsoft.EntityFrameworkCore.ChangeTracking;

    /// <summary>
    /// <para>Entity class which represents the persistent table 'EmployeePaymentSummary'.</para>
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("EmployeePaymentSummary")]
    public partial class EmployeePaymentSummary	: BusinessObject
		, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity
		, INotifyPropertyChanging, INotifyPropertyChanged, global::VALNEVIK.Huxley.Utilities.Context.IEntityServices
	{
		/// <summary>
		/// One shared instance with an empty property name is reused by every SendPropertyChanging
		/// call, so listeners are never told which property is about to change.
		/// </summary>
		private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
    	private int _RecordID;
    	/// <summary>
    	/// ChangeCtr is the Timestamp concurrency token. The setter compares array references, so a
    	/// new array holding the same bytes still counts as a change and raises both events.
    	/// </summary>
    	private byte[] _ChangeCtr;
    	private int _PaymentSummarySessionId;
    	private int _EmployeePayrollDetailsId;
    	/// <summary>
    	/// This id is nullable because the ETP reference is optional. Clearing EtpDetails writes
    	/// null here, while clearing the two required references writes 0 to their ids.
    	/// </summary>
    	private Nullable<int> _EtpDetailsId;
    	private bool _IsOriginalSubmission;
    	private Nullable<System.Guid> _UID;
	
		private EmployeePayrollDetails _EmployeePayrollDetails; 
		private EtpDetails _EtpDetails; 
		private PaymentSummarySession _PaymentSummarySession; 
		private ICollection<ReportableEmployeePaymentSummaryField> _ReportableEmployeePaymentSummaryField;
		
		/// <summary>
		/// The three service fields are not serialized, so after deserialization they stay null
		/// until SetServices runs. Every use goes through a null check, so lazy loading and forced
		/// change detection are then simply skipped.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected global::VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

		/// <summary>
		/// Backing field for EtpInformation in the other part of this class. OnLoaded fills it from
		/// EtpDetails, and PrepareForInsert and PrepareForUpdate read it.
		/// </summary>
		private global::VALNEVIK.Huxley.API.ValueObjects.IEtpDetails _etpDetailsVO;

		/// <summary>
		/// <para>Called by constructors if any, for initializing partial class extensions.</para>
		/// </summary>
		private void OnCreated()
		{
			// Subscribes the object's own OnPropertyChangedEvent handler, so every
			// SendPropertyChanged call on this instance also reaches it.
			PropertyChanged += OnPropertyChangedEvent;
		}
		
		public EmployeePaymentSummary()
		{
			_EmployeePayrollDetails = null;
			_EtpDetails = null;
			_PaymentSummarySession = null;
			// The line collection is built with this entity and the attach and detach callbacks
			// below. Those callbacks set or clear each line's EmployeePaymentSummary
			// back-reference.
			_ReportableEmployeePaymentSummaryField = new NotifyingHashSet<ReportableEmployeePaymentSummaryField>(this, attach_ReportableEmployeePaymentSummaryField, detach_ReportableEmployeePaymentSummaryField);

			OnCreated();
		}
		
		/// <summary>
		/// Chains to the default constructor so the collection and event subscription exist before
		/// the services are stored. Only SetServices supplies the change detector.
		/// </summary>
		public EmployeePaymentSummary(ILazyLoader lazyLoader, global::VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) 
			: this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		#region Properties
		/// <summary>
		/// <para>Maps to column 'RecordID'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public int RecordID
		{
			get { return _RecordID; }
			set
			{
				// Reassigning the current value raises no events and forces no change detection.
				if(_RecordID != value)
				{
					// PropertyChanging fires before the store and PropertyChanged after it. Change
					// detection is forced last, so the tracker sees the new value.
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'ChangeCtr'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public byte[] ChangeCtr
		{
			get { return _ChangeCtr; }
			set
			{
				if(_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'PaymentSummarySessionId'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("PaymentSummarySessionId")]
		public int PaymentSummarySessionId
		{
			get { return _PaymentSummarySessionId; }
			set
			{
				if(_PaymentSummarySessionId != value)
				{
					SendPropertyChanging();
					_PaymentSummarySessionId = value;
					SendPropertyChanged("PaymentSummarySessionId");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'EmployeePayrollDetailsId'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("EmployeePayrollDetailsId")]
		public int EmployeePayrollDetailsId
		{
			get { return _EmployeePayrollDetailsId; }
			set
			{
				if(_EmployeePayrollDetailsId != value)
				{
					SendPropertyChanging();
					_EmployeePayrollDetailsId = value;
					SendPropertyChanged("EmployeePayrollDetailsId");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'EtpDetailsId'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("EtpDetailsId")]
		public Nullable<int> EtpDetailsId
		{
			get { return _EtpDetailsId; }
			set
			{
				if(_EtpDetailsId != value)
				{
					SendPropertyChanging();
					_EtpDetailsId = value;
					SendPropertyChanged("EtpDetailsId");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'IsOriginalSubmission'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("IsOriginalSubmission")]
		public bool IsOriginalSubmission
		{
			get { return _IsOriginalSubmission; }
			set
			{
				if(_IsOriginalSubmission != value)
				{
					SendPropertyChanging();
					_IsOriginalSubmission = value;
					SendPropertyChanged("IsOriginalSubmission");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// <para>Maps to column 'UID'.</para> 
		/// </summary>
		[MappedAttribute]
		[System.ComponentModel.DataAnnotations.Schema.Column("UID")]
		public Nullable<System.Guid> UID
		{
			get { return _UID; }
			set
			{
				if(_UID != value)
				{
					SendPropertyChanging();
					_UID = value;
					SendPropertyChanged("UID");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
		#endregion
		#region Navigation Properties
		/// <summary>
		/// <para>Entity which is represented by a foreign key - foreign key values etc.</para>
		/// </summary>
		[MappedAttribute]
		public EmployeePayrollDetails EmployeePayrollDetails
		{
			get
			{
				// Lazy loading is requested by navigation name before the field is read. The load
				// invoker then receives the current field value, which may be null.
				_LazyLoader?.Load(this, "EmployeePayrollDetails");
				_LoadInvoker?.Invoke(_EmployeePayrollDetails);
	            
				return _EmployeePayrollDetails;
			}
			set
			{
				EmployeePayrollDetails oldValue = _EmployeePayrollDetails;
				if(oldValue != value)
				{
					SendPropertyChanging();
					if(oldValue != null)
					{
						// The field is cleared before the entity is removed from the old parent's
						// collection. If that removal calls back into this setter with null, the
						// equality guard sees no change and returns.
						_EmployeePayrollDetails = null;
						oldValue.EmployeePaymentSummary.Remove(this);
					}
					_EmployeePayrollDetails = value;
					if(value != null)
					{
						// The same guard applies here: the field already equals value, so a
						// callback from Add that assigns this property again does nothing.
						value.EmployeePaymentSummary.Add(this);
                        // The foreign key is copied from the parent's RealId, which is its
                        // RecordID. A parent that has not been saved yet gives 0.
                        _EmployeePayrollDetailsId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						// The column is a non-nullable int, so a cleared reference leaves the id
						// at 0.
						_EmployeePayrollDetailsId = 0;
					}
					SendPropertyChanged("EmployeePayrollDetails");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
	
		/// <summary>
		/// Unlike the other two references, this setter updates no inverse collection. It also
		/// raises PropertyChanged before writing the id, and writes null rather than 0 when the
		/// reference is cleared.
		/// </summary>
		[MappedAttribute]
		public EtpDetails EtpDetails
		{
			get
			{
				_LazyLoader?.Load(this, "EtpDetails");
				_LoadInvoker?.Invoke(_EtpDetails);
	            
				return _EtpDetails;
			}
			set
			{
				EtpDetails oldValue = _EtpDetails;
				if(oldValue != value)
				{
					SendPropertyChanging();
					_EtpDetails = value;
					SendPropertyChanged("EtpDetails");
					if(value != null)
					{
                        _EtpDetailsId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_EtpDetailsId = null;
					}
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
	
		[MappedAttribute]
		public PaymentSummarySession PaymentSummarySession
		{
			get
			{
				_LazyLoader?.Load(this, "PaymentSummarySession");
				_LoadInvoker?.Invoke(_PaymentSummarySession);
	            
				return _PaymentSummarySession;
			}
			set
			{
				PaymentSummarySession oldValue = _PaymentSummarySession;
				if(oldValue != value)
				{
					SendPropertyChanging();
					// Follows the same order as the EmployeePayrollDetails setter: the field is
					// cleared before removal, and then value is stored before Add.
					if(oldValue != null)
					{
						_PaymentSummarySession = null;
						oldValue.EmployeePaymentSummary.Remove(this);
					}
					_PaymentSummarySession = value;
					if(value != null)
					{
						value.EmployeePaymentSummary.Add(this);
                        _PaymentSummarySessionId = ((global::VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
					}
					else
					{
						_PaymentSummarySessionId = 0;
					}
					SendPropertyChanged("PaymentSummarySession");
					(this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
				}
			}
		}
	
		[MappedAttribute]
		public ICollection<ReportableEmployeePaymentSummaryField> ReportableEmployeePaymentSummaryField
		{
			get
			{
				_LazyLoader?.Load(this, "ReportableEmployeePaymentSummaryField");
				_LoadInvoker?.Invoke(_ReportableEmployeePaymentSummaryField);
				return _ReportableEmployeePaymentSummaryField;
			}
			// Replaces the collection with no equality check and no change events. Only a
			// NotifyingHashSet gets this entity's services; any other ICollection is stored as it
			// is, without attach or detach callbacks.
			set
			{
				_ReportableEmployeePaymentSummaryField = value;
				(value as NotifyingHashSet<ReportableEmployeePaymentSummaryField>)?.InjectEntityServices(this);
                (this as global::VALNEVIK.Huxley.Utilities.Context.IEntityServices).ForceDetectChanges();
			}
		}

		#endregion
		#region Services

		/// <summary>
		/// <para> <see cref="IEntityServices"/> explicit interface implementation.</para>
		/// </summary>
		int global::VALNEVIK.Huxley.Utilities.Context.IEntityServices.RealId
        {
            // Other entities use RealId when filling their foreign keys. It is 0 until a key is
            // assigned, or after ResetEntityId runs.
            get
            {
                return _RecordID;
            }
        }

		/// <summary>
		/// <para>Raises an event to inform that this entity's [PropertyName] is about to change.</para>
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// <para>Raises an event to inform that this entity's [PropertyName] has changed.</para>
		/// </summary>
		[field:NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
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
				// A new args object carrying the property name is created on each call, unlike the
				// shared empty-name args used for PropertyChanging.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private void attach_ReportableEmployeePaymentSummaryField(ReportableEmployeePaymentSummaryField entity)
		{
			// Signals that this entity is changing, then sets the line's back-reference through
			// the line's own setter, which applies that setter's own logic.
			SendPropertyChanging();
			entity.EmployeePaymentSummary = this;
		}

		private void detach_ReportableEmployeePaymentSummaryField(ReportableEmployeePaymentSummaryField entity)
		{
			SendPropertyChanging();
			entity.EmployeePaymentSummary = null;
		}
		#endregion

		/// <summary>
		/// Each factory is invoked only when its slot is still null. Services already set through
		/// the constructor are kept, and calling this again leaves the existing services in place.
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
			// Once cleared, navigation getters no longer lazy load and setters no longer force
			// change detection.
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void IEntityServices.ForceDetectChanges()
		{
			if (_ForceDetectChanges != null)
				_ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Zeroes the key directly, with no events and no change detection. RealId then returns
            // 0, so entities linked to this one afterwards get a foreign key of 0.
            _RecordID = 0;
        }
        }
}
