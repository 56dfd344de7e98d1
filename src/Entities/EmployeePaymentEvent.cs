/*
 * Persists one employee pay event along with its pay lines, bank-account allocations and time
 * allocations, and keeps that in-memory shape in step with the stored rows. Scalar setters
 * validate a value, raise change events and then force change detection; navigation getters first
 * let the lazy loader and load invoker fill the backing field. Callers work with two staged views:
 * a dictionary of allocations keyed by allocation index, and a list of time-allocation value
 * objects. OnLoaded fills both from the stored rows, and PrepareForInsert or PrepareForUpdate
 * turns them back into rows. GetChangeListForUpdate, GetListForAttach and GetChangeListForDelete
 * then tell the persistence layer which rows to save, attach or delete.
 */
#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel.DataAnnotations;
	using System.Data.SqlTypes;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;
	using System.ComponentModel.DataAnnotations.Schema;
	using Microsoft.EntityFrameworkCore;
	using Microsoft.EntityFrameworkCore.Infrastructure;
	using Microsoft.EntityFrameworkCore.ChangeTracking;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.API;
	using VALNEVIK.Huxley.Utilities;
	using VALNEVIK.Huxley.API;
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.Utilities.Context;
	using VALNEVIK.Huxley.Utilities.Collections;
	using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
	using VALNEVIK.Huxley.API.Entities.PayrollAU;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Enums;
	using VALNEVIK.Huxley.API.Enums.Payroll;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
	using VALNEVIK.Huxley.API.ValueObjects;
	using VALNEVIK.Huxley.BusinessLayer.Utilities;
	using VALNEVIK.Huxley.BusinessLayer.EntityMappers;

	
	/// <summary>
	/// Mapped entity for an employee payment event, built on BaseTransferEvent. It hands pay-line
	/// handling to a LineCollectionFacet and stages bank-account and time allocations outside the
	/// mapped collections.
	/// </summary>
	[System.Serializable()]
	public class EmployeePaymentEvent : BaseTransferEvent, ISAPIEmployeePaymentEvent, IEmployeePaymentEvent, ILineCollection<IEmployeePaymentEventLineBase,ISAPIEmployeePaymentEventLineBase,EmployeePaymentEventLineBase> {

		#pragma warning disable 169
		
		/// <summary>
		/// Nullable start of the pay period. A non-null value outside the SQL Server datetime range
		/// (SqlDateTime.MinValue to MaxValue) throws HuxleyDataException before any change event is
		/// raised, so the stored value stays as it was.
		/// </summary>
		[MappedAttribute()]
		[Column(@"PayPeriodStart", TypeName="datetime")]
		public System.Nullable<System.DateTime> PayPeriodStart {
			get {
				return this._PayPeriodStart;
			}
			set {
				// Assigning an equal value does nothing, so no change events fire and change
				// detection is not forced.
				if (!_PayPeriodStart.Equals(value))
				{
					if ((value != null))
					{
						if (!((System.DateTime)value >= (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue) || !((System.DateTime)value <= (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)) {
							throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SQL_ERROR_FIELD_OVERFLOW, "Invalid Date", value);
						}
					}
					// Every setter in this class keeps the same order: changing notice, store,
					// changed notice with the property name, then ForceDetectChanges so the
					// tracker sees the new value at once.
					SendPropertyChanging();
					this._PayPeriodStart = value;
					SendPropertyChanged("PayPeriodStart");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Nullable end of the pay period. It uses the same SqlDateTime range check as
		/// PayPeriodStart, and the two dates are not compared with each other here.
		/// </summary>
		[MappedAttribute()]
		[Column(@"PayPeriodEnd", TypeName="datetime")]
		public System.Nullable<System.DateTime> PayPeriodEnd {
			get {
				return this._PayPeriodEnd;
			}
			set {
				if (!_PayPeriodEnd.Equals(value))
				{
					if ((value != null))
					{
						if (!((System.DateTime)value >= (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue) || !((System.DateTime)value <= (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)) {
							throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SQL_ERROR_FIELD_OVERFLOW, "Invalid Date", value);
						}
					}
					SendPropertyChanging();
					this._PayPeriodEnd = value;
					SendPropertyChanged("PayPeriodEnd");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"PayPeriodCount")]
		public System.Nullable<int> PayPeriodCount {
			get {
				return this._PayPeriodCount;
			}
			set {
				if (!_PayPeriodCount.Equals(value))
				{
					SendPropertyChanging();
					this._PayPeriodCount = value;
					SendPropertyChanged("PayPeriodCount");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Stored as a plain int; the explicit IEmployeePaymentEvent.PaymentMethod member further
		/// down casts it to and from PaymentMethodEmployee.
		/// </summary>
		[MappedAttribute()]
		[Column(@"EmployeePaymentMethod")]
		public int EmployeePaymentMethod {
			get {
				return this._EmployeePaymentMethod;
			}
			set {
				if (!_EmployeePaymentMethod.Equals(value))
				{
					SendPropertyChanging();
					this._EmployeePaymentMethod = value;
					SendPropertyChanged("EmployeePaymentMethod");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Foreign key column for the private TimeSheetEntryTransaction navigation. Setting the
		/// navigation also overwrites the backing field directly, without raising a change event
		/// for this property.
		/// </summary>
		[MappedAttribute()]
		[Column(@"TimeSheetEntryTransactionId")]
		public System.Nullable<int> TimeSheetEntryTransactionId {
			get {
				return this._TimeSheetEntryTransactionId;
			}
			set {
				if (!_TimeSheetEntryTransactionId.Equals(value))
				{
					SendPropertyChanging();
					this._TimeSheetEntryTransactionId = value;
					SendPropertyChanged("TimeSheetEntryTransactionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"ActivitySlipTransactionId")]
		public System.Nullable<int> ActivitySlipTransactionId {
			get {
				return this._ActivitySlipTransactionId;
			}
			set {
				if (!_ActivitySlipTransactionId.Equals(value))
				{
					SendPropertyChanging();
					this._ActivitySlipTransactionId = value;
					SendPropertyChanged("ActivitySlipTransactionId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"IsElectronicallyProcessed")]
		public System.Nullable<bool> IsElectronicallyProcessed {
			get {
				return this._IsElectronicallyProcessed;
			}
			set {
				if (!_IsElectronicallyProcessed.Equals(value))
				{
					SendPropertyChanging();
					this._IsElectronicallyProcessed = value;
					SendPropertyChanged("IsElectronicallyProcessed");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Non-nullable flag, so it defaults to false on a new instance.
		/// </summary>
		[MappedAttribute()]
		[Column(@"ChequeAlreadyPrinted")]
		public bool ChequeAlreadyPrinted {
			get {
				return this._ChequeAlreadyPrinted;
			}
			set {
				if (!_ChequeAlreadyPrinted.Equals(value))
				{
					SendPropertyChanging();
					this._ChequeAlreadyPrinted = value;
					SendPropertyChanged("ChequeAlreadyPrinted");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Raw int for a DocumentAction. UpdateActionPerformed rewrites it together with
		/// DeliveryAction.
		/// </summary>
		[MappedAttribute()]
		[Column(@"DeliveryIntention")]
		public int DeliveryIntention {
			get {
				return this._DeliveryIntention;
			}
			set {
				if (!_DeliveryIntention.Equals(value))
				{
					SendPropertyChanging();
					this._DeliveryIntention = value;
					SendPropertyChanged("DeliveryIntention");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"DeliveryAction")]
		public int DeliveryAction {
			get {
				return this._DeliveryAction;
			}
			set {
				if (!_DeliveryAction.Equals(value))
				{
					SendPropertyChanging();
					this._DeliveryAction = value;
					SendPropertyChanged("DeliveryAction");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// StringLength limits the text to 4000 characters through the data-annotation attribute;
		/// the setter itself checks only whether the text differs.
		/// </summary>
		[MappedAttribute()]
		[StringLength(4000)]
		[Column(@"Address")]
		public string Address {
			get {
				return this._Address;
			}
			set {
				if (_Address != value)
				{
					SendPropertyChanging();
					this._Address = value;
					SendPropertyChanged("Address");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[StringLength(255)]
		[Column(@"CardFirstName")]
		public string CardFirstName {
			get {
				return this._CardFirstName;
			}
			set {
				if (_CardFirstName != value)
				{
					SendPropertyChanging();
					this._CardFirstName = value;
					SendPropertyChanged("CardFirstName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[StringLength(255)]
		[Column(@"CardLastName")]
		public string CardLastName {
			get {
				return this._CardLastName;
			}
			set {
				if (_CardLastName != value)
				{
					SendPropertyChanging();
					this._CardLastName = value;
					SendPropertyChanged("CardLastName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[StringLength(255)]
		[Column(@"CardCompanyName")]
		public string CardCompanyName {
			get {
				return this._CardCompanyName;
			}
			set {
				if (_CardCompanyName != value)
				{
					SendPropertyChanging();
					this._CardCompanyName = value;
					SendPropertyChanged("CardCompanyName");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Decimal stored in a column that must hold precision 19 and scale 6.
		/// </summary>
		[MappedAttribute()]
		[Column(@"NumberOfPayPeriods")]
		public decimal NumberOfPayPeriods {
			get {
				return this._NumberOfPayPeriods;
			}
			set {
				if (!_NumberOfPayPeriods.Equals(value))
				{
					try
					{
						// The SqlDecimal conversion is only a probe: the converted value is thrown
						// away and the original decimal is what gets stored. For example, a value
						// with 14 digits before the point cannot fit precision 19 scale 6, so the
						// conversion throws and the error is rethrown as a field-overflow
						// HuxleyDataException.
						SqlDecimal newValue = new SqlDecimal(value);
						newValue = SqlDecimal.ConvertToPrecScale(newValue, 19, 6);
					}
					catch (global::System.Exception cannotConvertException)
					{
						throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SQL_ERROR_FIELD_OVERFLOW, cannotConvertException);
					}
					SendPropertyChanging();
					this._NumberOfPayPeriods = value;
					SendPropertyChanged("NumberOfPayPeriods");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"TaxablePaymentsReporting")]
		public System.Nullable<bool> TaxablePaymentsReporting {
			get {
				return this._TaxablePaymentsReporting;
			}
			set {
				if (!_TaxablePaymentsReporting.Equals(value))
				{
					SendPropertyChanging();
					this._TaxablePaymentsReporting = value;
					SendPropertyChanged("TaxablePaymentsReporting");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		[MappedAttribute()]
		[Column(@"EtpReason")]
		public System.Nullable<int> EtpReason {
			get {
				return this._EtpReason;
			}
			set {
				if (!_EtpReason.Equals(value))
				{
					SendPropertyChanging();
					this._EtpReason = value;
					SendPropertyChanged("EtpReason");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
					
		/// <summary>
		/// Private navigation to the activity slip transaction. Each read first asks the lazy
		/// loader, then the load invoker, to populate the backing field.
		/// </summary>
		[MappedAttribute()]
		private ActivitySlipTransaction ActivitySlipTransaction {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "ActivitySlipTransaction");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke((object)_ActivitySlipTransaction);
				}
				return this._ActivitySlipTransaction;
			}
			set {
				if ((this._ActivitySlipTransaction != value))
				{
					SendPropertyChanging();
					this._ActivitySlipTransaction = value;
					SendPropertyChanged("ActivitySlipTransaction");
					// Keeps the foreign key in step with the navigation: a related entity supplies
					// its RealId, and null clears the id.
					this._ActivitySlipTransactionId = value != null ? ((IEntityServices)value).RealId : (int?)null;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
			
		
		/// <summary>
		/// Private navigation to the time-sheet entry transaction, lazily loaded in the same way as
		/// ActivitySlipTransaction.
		/// </summary>
		[MappedAttribute()]
		private TimeSheetEntryTransaction TimeSheetEntryTransaction {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "TimeSheetEntryTransaction");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke((object)_TimeSheetEntryTransaction);
				}
				return this._TimeSheetEntryTransaction;
			}
			set {
				if ((this._TimeSheetEntryTransaction != value))
				{
					SendPropertyChanging();
					this._TimeSheetEntryTransaction = value;
					SendPropertyChanged("TimeSheetEntryTransaction");
					this._TimeSheetEntryTransactionId = value != null ? ((IEntityServices)value).RealId : (int?)null;
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
			
		
		/// <summary>
		/// Mapped pay-line collection. The line facet reads it through a delegate, so Lines and
		/// TrackingLines always reflect whatever collection is current here.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePaymentEventLineBase> EmployeePaymentEventLine {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentEventLine");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke<EmployeePaymentEventLineBase>(_EmployeePaymentEventLine);
				}
				return this._EmployeePaymentEventLine;
			}
			// Replaces the whole collection. Only a NotifyingHashSet gets this entity's services
			// injected; a collection of any other type is stored as given, without that wiring.
			set
			{
				this._EmployeePaymentEventLine = value;
				if (value is NotifyingHashSet<EmployeePaymentEventLineBase>)
				{
					((NotifyingHashSet<EmployeePaymentEventLineBase>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
				
		
		/// <summary>
		/// Mapped allocation rows. They are the stored side of _employeePaymentEventAllocations and
		/// are matched to it by AllocationIndex.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePaymentEventAllocation> EmployeePaymentEventAllocation {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentEventAllocation");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke<EmployeePaymentEventAllocation>(_EmployeePaymentEventAllocation);
				}
				return this._EmployeePaymentEventAllocation;
			}
			set
			{
				this._EmployeePaymentEventAllocation = value;
				if (value is NotifyingHashSet<EmployeePaymentEventAllocation>)
				{
					((NotifyingHashSet<EmployeePaymentEventAllocation>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
				
		
		/// <summary>
		/// Mapped time-allocation rows. They are rebuilt from TimeAllocationData during insert and
		/// update.
		/// </summary>
		[MappedAttribute()]
		public ICollection<EmployeePaymentEventTimeAllocation> EmployeePaymentEventTimeAllocation {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentEventTimeAllocation");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke<EmployeePaymentEventTimeAllocation>(_EmployeePaymentEventTimeAllocation);
				}
				return this._EmployeePaymentEventTimeAllocation;
			}
			set
			{
				this._EmployeePaymentEventTimeAllocation = value;
				if (value is NotifyingHashSet<EmployeePaymentEventTimeAllocation>)
				{
					((NotifyingHashSet<EmployeePaymentEventTimeAllocation>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
				
		
		[MappedAttribute()]
		public ICollection<EmployeePayEvent> EmployeePayEvent {
			get {
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePayEvent");
				}
				if (_LoadInvoker != null)
				{
					_LoadInvoker.Invoke<EmployeePayEvent>(_EmployeePayEvent);
				}
				return this._EmployeePayEvent;
			}
			set
			{
				this._EmployeePayEvent = value;
				if (value is NotifyingHashSet<EmployeePayEvent>)
				{
					((NotifyingHashSet<EmployeePayEvent>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// Called by the NotifyingHashSet built in the constructor when a line is added; it points
		/// the line back at this event.
		/// </summary>
		private void attach_EmployeePaymentEventLine(EmployeePaymentEventLineBase entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = this;
		}
	
		/// <summary>
		/// Called when a line is removed from the set; it clears the line's back-reference.
		/// </summary>
		private void detach_EmployeePaymentEventLine(EmployeePaymentEventLineBase entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = null;
		}

		private void attach_EmployeePaymentEventAllocation(EmployeePaymentEventAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = this;
		}
	
		private void detach_EmployeePaymentEventAllocation(EmployeePaymentEventAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = null;
		}

		/// <summary>
		/// Time allocations link back through BusinessEvent, not through an EmployeePaymentEvent
		/// property like the other child types.
		/// </summary>
		private void attach_EmployeePaymentEventTimeAllocation(EmployeePaymentEventTimeAllocation entity)
		{
			this.SendPropertyChanging();
			entity.BusinessEvent = this;
		}
	
		private void detach_EmployeePaymentEventTimeAllocation(EmployeePaymentEventTimeAllocation entity)
		{
			this.SendPropertyChanging();
			entity.BusinessEvent = null;
		}

		private void attach_EmployeePayEvent(EmployeePayEvent entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = this;
		}
	
		private void detach_EmployeePayEvent(EmployeePayEvent entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentEvent = null;
		}

		/// <summary>
		/// Static type identifier for this entity type.
		/// </summary>
		[NonSerialized] public static int EmployeePaymentEvent_TypeId = 0x11;
		
		/// <summary>
		/// Copy constructor used by Clone; it copies without giving the result a new identity.
		/// </summary>
		protected EmployeePaymentEvent(EmployeePaymentEvent source) : this(source, false) { }

		/// <summary>
		/// Runs the default constructor first, so the collections and facet exist. The flag then
		/// picks Duplicate (new identity and copied children) or Copy (same identity).
		/// </summary>
		protected EmployeePaymentEvent(EmployeePaymentEvent source, bool duplicate) : this()
		{
			if (duplicate)
			{
				Duplicate(source);
			}
			else
			{
				Copy(source);
			}
			
		}

		#pragma warning restore 169		
		
		private System.Nullable<System.DateTime> _PayPeriodStart;
		
		private System.Nullable<System.DateTime> _PayPeriodEnd;
		
		private System.Nullable<int> _PayPeriodCount;
		
		private int _EmployeePaymentMethod;
		
		private System.Nullable<int> _TimeSheetEntryTransactionId;
		
		private System.Nullable<int> _ActivitySlipTransactionId;
		
		private System.Nullable<bool> _IsElectronicallyProcessed;
		
		private bool _ChequeAlreadyPrinted;
		
		private int _DeliveryIntention;
		
		private int _DeliveryAction;
		
		private string _Address;
		
		private string _CardFirstName;
		
		private string _CardLastName;
		
		private string _CardCompanyName;
		
		private decimal _NumberOfPayPeriods;
		
		private System.Nullable<bool> _TaxablePaymentsReporting;
		
		private System.Nullable<int> _EtpReason;
		
		[NonSerialized]
		private ActivitySlipTransaction _ActivitySlipTransaction;
		
		[NonSerialized]
		private TimeSheetEntryTransaction _TimeSheetEntryTransaction;
	
		/// <summary>
		/// Handles pay lines: tracking, insert/update preparation, attach and delete lists. It is
		/// created in OnCreated and replaced in Copy.
		/// </summary>
		private LineCollectionFacet<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase> _lineCollectionFacet;

		/// <summary>
		/// Working set of allocations keyed by allocation index. OnLoaded builds it from the stored
		/// rows, callers edit it, and the Prepare methods write it back into
		/// EmployeePaymentEventAllocation.
		/// </summary>
		private EntityTrackingDictionary<int, IEmployeePaymentEventAllocation, ISAPIEmployeePaymentEventAllocation> _employeePaymentEventAllocations = new EntityTrackingDictionary<int, IEmployeePaymentEventAllocation, ISAPIEmployeePaymentEventAllocation>();

		/// <summary>
		/// Time-allocation rows removed by PrepareEmployeePaymentEventTimeAllocation and held here
		/// until GetChangeListForUpdate adds them to its delete list and clears this list.
		/// </summary>
		private readonly List<EmployeePaymentEventTimeAllocation> _oldTimeAllocationsToDelete = new List<EmployeePaymentEventTimeAllocation>();

		/// <summary>
		/// Lazily built cache behind TimeAllocationData; null until that property is first read.
		/// </summary>
		private IList<IPayRunTimeAllocationData> _timeAllocationDataVOList;

		private ICollection<EmployeePaymentEventLineBase> _EmployeePaymentEventLine;
		private ICollection<EmployeePaymentEventAllocation> _EmployeePaymentEventAllocation;
		private ICollection<EmployeePaymentEventTimeAllocation> _EmployeePaymentEventTimeAllocation;
		private ICollection<EmployeePayEvent> _EmployeePayEvent;
		
		/// <summary>
		/// Each child collection is a NotifyingHashSet that calls the matching attach or detach
		/// method, so adding or removing a child keeps its back-reference in step.
		/// </summary>
		public EmployeePaymentEvent() {
			this._ActivitySlipTransaction = null;
			this._TimeSheetEntryTransaction = null;
			_EmployeePaymentEventLine = new NotifyingHashSet<EmployeePaymentEventLineBase>(this, this.attach_EmployeePaymentEventLine, this.detach_EmployeePaymentEventLine);
			_EmployeePaymentEventAllocation = new NotifyingHashSet<EmployeePaymentEventAllocation>(this, this.attach_EmployeePaymentEventAllocation, this.detach_EmployeePaymentEventAllocation);
			_EmployeePaymentEventTimeAllocation = new NotifyingHashSet<EmployeePaymentEventTimeAllocation>(this, this.attach_EmployeePaymentEventTimeAllocation, this.detach_EmployeePaymentEventTimeAllocation);
			_EmployeePayEvent = new NotifyingHashSet<EmployeePayEvent>(this, this.attach_EmployeePayEvent, this.detach_EmployeePayEvent);
			// Marks the base transaction record with the employee-payment-event transaction type.
			this._Type = (int)VALNEVIK.Huxley.API.Entities.TransactionType.TXTYPE_PAYROLL_EMPLOYEEPAYMENTEVENT;
			OnCreated();
		}
		
		/// <summary>
		/// Used when loading from the store. The loaders are assigned only after this() has run, so
		/// navigation reads during construction do not trigger loading.
		/// </summary>
		public EmployeePaymentEvent(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
				this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>
		/// Hooks this entity's own PropertyChanged handler and creates the line facet. The facet
		/// gets delegates rather than values, so it always reads the current line collection and
		/// dirty property names.
		/// </summary>
		private void OnCreated()
		{
			this.PropertyChanged += this.OnPropertyChangedEvent;
			_lineCollectionFacet = new LineCollectionFacet<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase>(this, () => this.EmployeePaymentEventLine, () => DirtyPropertyNames);
		}

		/// <inheritdoc />
		public EntityTrackingCollection<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase> TrackingLines => this._lineCollectionFacet.Lines;

		/// <inheritdoc />
		EntityTrackingCollection<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase> ILineCollection<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase>.Lines => (EntityTrackingCollection<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase>) this._lineCollectionFacet.Lines;

		/// <inheritdoc />
		IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase>)this).Lines;

		/// <inheritdoc />
		public IList<IEmployeePaymentEventLineBase> Lines => (IList<IEmployeePaymentEventLineBase>) this._lineCollectionFacet.Lines;

		/// <summary>
		/// Built on first read by turning each time-allocation row into a value object through
		/// DbToVoTransform. After that the same list is returned, so later row changes show up only
		/// if the list is cleared and refilled, as OnLoaded does.
		/// </summary>
		public IList<IPayRunTimeAllocationData> TimeAllocationData
		{
			get { return _timeAllocationDataVOList ?? (_timeAllocationDataVOList = EmployeePaymentEventTimeAllocation.Select<EmployeePaymentEventTimeAllocation, IPayRunTimeAllocationData>(alloc => DbToVoTransform.SetupTimeAllocationVOFromEntity(alloc)).ToList()); }
		}

		/// <inheritdoc />
		public ISAPIEmployeePaymentEvent Clone()
		{
			// Shallow-identity copy through the copy constructor with duplicate = false.
			return new EmployeePaymentEvent(this);
		}

		/// <inheritdoc />
		public ISAPIEmployeePaymentEvent DuplicateItem()
		{
			// Copy with a new identity, through the copy constructor with duplicate = true.
			return new EmployeePaymentEvent(this, true);
		}

		/// <inheritdoc />
		[MapPropertyFrom("EmployeePaymentMethod")]
		PaymentMethodEmployee IEmployeePaymentEvent.PaymentMethod { get => (PaymentMethodEmployee) this.EmployeePaymentMethod; set => this.EmployeePaymentMethod = (int) value; }

		/// <inheritdoc />
		IDictionary<int, IEmployeePaymentEventAllocation> IEmployeePaymentEvent.EmployeePaymentEventAllocations => _employeePaymentEventAllocations;
		
		/// <inheritdoc />
		[MapPropertyFrom("ReversalBusinessEventId")]
		public int? ReversedEmployeePaymentEventId
		{
			// Alias over the base ReversalBusinessEventId, so reading and writing either name uses
			// the same stored value.
			get => this.ReversalBusinessEventId;
			set => this.ReversalBusinessEventId = value;
		}

		/// <inheritdoc />
		DocumentAction IEmployeePaymentEvent.DeliveryAction { get => (DocumentAction) DeliveryAction; set => DeliveryAction = (int) value; }
		
		/// <inheritdoc />
		DocumentAction IEmployeePaymentEvent.DeliveryIntention { get => (DocumentAction) DeliveryIntention; set => DeliveryIntention = (int) value; }
		
		/// <inheritdoc />
		[MapPropertyFrom("EtpReason")]
		EtpCodeType? IEmployeePaymentEvent.EtpReason { get =>  (EtpCodeType?)EtpReason; set => EtpReason = (int?) value; }

		/// <inheritdoc />
		public Guid PayRunId { get; set; }

		/// <inheritdoc />
		public StpPayRunStatus OriginalEventStpPayRunStatus { get; set; }

		/// <inheritdoc />
		public override void OnLoaded()
		{
			// Base loading runs first so the inherited state is ready before the child collections
			// are read.
			base.OnLoaded();

			// oldEpeaMaxAllocIndex is simply the allocation count; it is the top index handed out
			// below.
			List<EmployeePaymentEventAllocation> oldEpeas = this.EmployeePaymentEventAllocation.ToList();
			int oldEpeaMaxAllocIndex = oldEpeas.Count;
			// Reindexing runs only when more than one row has AllocationIndex 1, since the
			// dictionary built next needs unique keys.
			if (oldEpeas.Count(e => e.AllocationIndex == 1) > 1)
			{
				int errorEpeaCount = 0;
				foreach (EmployeePaymentEventAllocation epea in oldEpeas)
				{
					// Rows whose CalculatedAmount differs from the event's CachedAmount get
					// indexes counting down from the count. Example: three rows at index 1 and two
					// mismatches: the first mismatch gets 3 + 1 - 1 = 3, the second 3 + 1 - 2 = 2,
					// and the matching row keeps 1.
					if (epea.CalculatedAmount != epea.EmployeePaymentEvent.CachedAmount)
					{
						errorEpeaCount++;
						epea.AllocationIndex = oldEpeaMaxAllocIndex + 1 - errorEpeaCount;
						// Also writes the new index onto the first row with the same
						// BankingDetailsId and CalculatedAmount; that row can be epea itself.
						this.EmployeePaymentEventAllocation.First(e => e.BankingDetailsId == epea.BankingDetailsId && e.CalculatedAmount == epea.CalculatedAmount).AllocationIndex = epea.AllocationIndex;
					}
				}
			}

			// Replaces the working dictionary with one keyed by AllocationIndex. ToDictionary
			// throws ArgumentException if two rows still share an index at this point.
			_employeePaymentEventAllocations = new EntityTrackingDictionary<int, IEmployeePaymentEventAllocation, ISAPIEmployeePaymentEventAllocation>(
				this.EmployeePaymentEventAllocation.ToDictionary(epea => epea.AllocationIndex, epea => (IEmployeePaymentEventAllocation) epea));

			// For each row, copies the seven stored banking fields into the BankingDetails exposed
			// by the dictionary entry with the same index.
			this.EmployeePaymentEventAllocation.ForEach(epta => SetUpBankingDetailsVO(_employeePaymentEventAllocations[epta.AllocationIndex].BankingDetails, epta.BankingDetails));

			// Reading the property first builds the cache if needed; clearing it and adding one
			// value object per row leaves it matching the rows that were just loaded.
			this.TimeAllocationData.Clear();
			foreach (EmployeePaymentEventTimeAllocation eta in this.EmployeePaymentEventTimeAllocation)
			{
				this.TimeAllocationData.Add(DbToVoTransform.SetupTimeAllocationVOFromEntity(eta));
			}
		}

		/// <summary>
		/// Copies the seven banking fields from a value object onto a BankingDetails entity; used
		/// when allocations are written for insert or update.
		/// </summary>
		private void SetUpBankingDetails(BankingDetails bankingDetails, IBankingDetails bankingDetailsVO)
		{
			bankingDetails.BankNumber = bankingDetailsVO.BankNumber;
			bankingDetails.AccountNumber = bankingDetailsVO.AccountNumber;
			bankingDetails.ABAAccountNumber = bankingDetailsVO.ABAAccountNumber;
			bankingDetails.AccountName = bankingDetailsVO.AccountName;
			bankingDetails.Detail1 = bankingDetailsVO.Detail1;
			bankingDetails.Detail2 = bankingDetailsVO.Detail2;
			bankingDetails.Detail3 = bankingDetailsVO.Detail3;
		}

		/// <summary>
		/// Reverse direction of SetUpBankingDetails: copies entity banking fields onto the value
		/// object, as used by OnLoaded.
		/// </summary>
		private void SetUpBankingDetailsVO(IBankingDetails bankingDetailsVO, BankingDetails bankingDetails)
		{
			bankingDetailsVO.BankNumber = bankingDetails.BankNumber;
			bankingDetailsVO.AccountNumber = bankingDetails.AccountNumber;
			bankingDetailsVO.ABAAccountNumber = bankingDetails.ABAAccountNumber;
			bankingDetailsVO.AccountName = bankingDetails.AccountName;
			bankingDetailsVO.Detail1 = bankingDetails.Detail1;
			bankingDetailsVO.Detail2 = bankingDetails.Detail2;
			bankingDetailsVO.Detail3 = bankingDetails.Detail3;
		}

		/// <summary>
		/// Copies the base state, then gives this instance RecordID 0 and a fresh UID so it is
		/// saved as a new record. Unlike Copy, it does not assign PayPeriodStart, PayPeriodEnd,
		/// PayPeriodCount, PayRunId or OriginalEventStpPayRunStatus itself.
		/// </summary>
		protected void Duplicate(EmployeePaymentEvent other)
		{
			base.Copy(other);
			this.RecordID = 0;
			this.UID = Guid.NewGuid();
			
			// Each line is duplicated through its own DuplicateItem and added through Lines, which
			// belongs to this instance's facet.
			foreach (IEmployeePaymentEventLineBase line in other.Lines)
			{
				Lines.Add((IEmployeePaymentEventLineBase) ((ISAPIEmployeePaymentEventLineBase) line).DuplicateItem());
			}

			foreach (KeyValuePair<int, IEmployeePaymentEventAllocation> epeaPair in ((IEmployeePaymentEvent)other).EmployeePaymentEventAllocations)
			{
				// Allocations are copied one by one with RecordID 0, so the duplicate saves its own
				// rows and never shares the source's instances.
				EmployeePaymentEventAllocation epeaCopy = (EmployeePaymentEventAllocation) ((EmployeePaymentEventAllocation) epeaPair.Value).Clone();
				epeaCopy.RecordID = 0;
				_employeePaymentEventAllocations.Add(epeaPair.Key, epeaCopy);
			}
			
			// Time-allocation value objects are cloned one by one, so the duplicate's list does
			// not share instances with the source.
			if (other.TimeAllocationData != null)
			{
				foreach (IPayRunTimeAllocationData ptad in other.TimeAllocationData)
				{
				     this.TimeAllocationData.Add((IPayRunTimeAllocationData) ((PayRunTimeAllocationDataVO) ptad).Clone());
				}
			}
		}
		
		/// <summary>
		/// Copies the base state, the pay-period fields and the run data while keeping the source's
		/// identity. It then rebuilds each child set from the source.
		/// </summary>
		protected void Copy(EmployeePaymentEvent other)
		{
			base.Copy(other);
			this.PayPeriodStart = other.PayPeriodStart;
			this.PayPeriodEnd = other.PayPeriodEnd;
			this.PayPeriodCount = other.PayPeriodCount;
			this.PayRunId = other.PayRunId;
			this.OriginalEventStpPayRunStatus = other.OriginalEventStpPayRunStatus;

			// The new facet is built from the source facet but bound to this instance's line
			// collection and dirty names through delegates.
			_lineCollectionFacet = new LineCollectionFacet<IEmployeePaymentEventLineBase, ISAPIEmployeePaymentEventLineBase, EmployeePaymentEventLineBase>(other._lineCollectionFacet, this, () => this.EmployeePaymentEventLine, () => DirtyPropertyNames);
			
			foreach (EmployeePaymentEventAllocation epea in other.EmployeePaymentEventAllocation)
			{
		   		// Each allocation row is cloned into this entity's set; adding it runs
		   		// attach_EmployeePaymentEventAllocation, which points the clone back at this
		   		// event.
		   		this.EmployeePaymentEventAllocation.Add((EmployeePaymentEventAllocation) epea.Clone());
			}
			
			// The working dictionary is taken from the source's dictionary through its own Clone.
			_employeePaymentEventAllocations = other._employeePaymentEventAllocations.Clone();
			
			if (other.TimeAllocationData != null)
			{
				foreach (IPayRunTimeAllocationData ptad in other.TimeAllocationData)
				{
					// Value-object copies go into this instance's TimeAllocationData; the first
					// read builds that list from the rows already present.
					this.TimeAllocationData.Add((IPayRunTimeAllocationData) ((PayRunTimeAllocationDataVO) ptad).Clone());
				}
			}

			// Time-allocation rows are cloned as well; each add sets the clone's BusinessEvent
			// back to this event.
			foreach (EmployeePaymentEventTimeAllocation timeAllocation in other.EmployeePaymentEventTimeAllocation)
			{
				this.EmployeePaymentEventTimeAllocation.Add(timeAllocation.Clone());
			}
		}
			
		/// <summary>
		/// After deserialization the facet's delegates are set again, because the facet reads lines
		/// and dirty names only through these delegates.
		/// </summary>
		[OnDeserialized()]
		void OnDeserialized(StreamingContext context)
		{
			_lineCollectionFacet.InjectFuncDelegates(() => this.EmployeePaymentEventLine, () => DirtyPropertyNames);
		}
		
		/// <summary>
		/// DocumentActionHelper works out the next intention/action pair from the action just
		/// performed and the current pair; Item1 becomes DeliveryIntention and Item2 becomes
		/// DeliveryAction.
		/// </summary>
		public void UpdateActionPerformed(DocumentAction documentActionPerformed)
		{
			var actionIntended = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction)DeliveryIntention, (DocumentAction)DeliveryAction);
			DeliveryIntention = (int)actionIntended.Item1;
			DeliveryAction = (int)actionIntended.Item2;
		}
		
		/// <summary>
		/// Net amount: ordinary and hourly-wage lines are added, and deduction, before- and
		/// after-tax superannuation deduction and tax lines are subtracted. Example: wages 1000,
		/// deduction 50, tax 200 gives 1000 - 50 - 200 = 750.
		/// </summary>
		protected override decimal GetAmount()
		{
			return this.Lines.OfType<IEmployeePaymentEventLine>().Sum(l => l.Amount.Value) 
			       + this.Lines.OfType<IEmployeePaymentEventHourlyWagesLine>().Sum(l => l.Amount.Value) 
			       - this.Lines.OfType<IEmployeePaymentEventDeductionLine>().Sum(l => l.Amount.Value) 
			       - this.Lines.OfType<IEmployeePaymentEventSuperannuationDeductionBeforeTaxLine>().Sum(l => l.Amount.Value)
			       - this.Lines.OfType<IEmployeePaymentEventSuperannuationDeductionAfterTaxLine>().Sum(l => l.Amount.Value)
			       - this.Lines.OfType<IEmployeePaymentEventTaxLine>().Sum(l => l.Amount.Value);
		}

		/// <inheritdoc />
		public override void PrepareForInsert()
		{
			// Order matters here: lines are prepared before the amount is cached, then allocation
			// and time-allocation rows are made from the staged data. CachedTaxAmount is always
			// set to 0 for this event type.
			base.PrepareForInsert();
			this._lineCollectionFacet.PrepareForInsert();
			this.CachedAmount = GetAmount();
			this.CachedTaxAmount = 0;
			
			this.InsertEmployeePaymentEventAllocation();

			this.InsertEmployeePaymentEventTimeAllocation();
		}

		/// <summary>
		/// Turns every staged allocation into a row: the dictionary key becomes AllocationIndex, a
		/// new BankingDetails entity is filled from the staged details, and the row is added to the
		/// mapped set.
		/// </summary>
		private void InsertEmployeePaymentEventAllocation()
		{
			foreach (KeyValuePair<int, IEmployeePaymentEventAllocation> kvp in this._employeePaymentEventAllocations)
			{
				EmployeePaymentEventAllocation epea = (EmployeePaymentEventAllocation)kvp.Value;
				epea.AllocationIndex = kvp.Key;
				
				BankingDetails bankingDetails = new BankingDetails();
				SetUpBankingDetails(bankingDetails, kvp.Value.BankingDetails);
				epea.BankingDetails = bankingDetails;
				
				this.EmployeePaymentEventAllocation.Add(epea);
			}
		}

		/// <summary>
		/// Makes one new time-allocation row per value object. Each row is added before its
		/// PrepareForInsert, so the attach callback has already set its BusinessEvent.
		/// </summary>
		private void InsertEmployeePaymentEventTimeAllocation()
		{
			foreach (var timeAllocationVO in TimeAllocationData)
			{

				var timeAllocation = VoToDbTransform.FillEmployeePaymentEventTimeAllocationEntityFromVO(timeAllocationVO);
				this.EmployeePaymentEventTimeAllocation.Add(timeAllocation);
				timeAllocation.PrepareForInsert();	
			}
		}

		/// <inheritdoc />
		public override IEnumerable<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetListForAttach()
		{
			// Only allocations that already exist are listed for attaching, each followed by its
			// BankingDetails. Single finds the row with the same index and throws if there is none
			// or more than one.
			var epeaList = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();
			foreach (var kvp in this._employeePaymentEventAllocations)
			{
				if (!kvp.Value.IsNew)
				{
					epeaList.Add((VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable)kvp.Value);
					BankingDetails bd = this.EmployeePaymentEventAllocation.Single(epa => epa.AllocationIndex == kvp.Key).BankingDetails;
					epeaList.Add((VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable)bd);
				}
			}
			// Every time-allocation row is attached, new or not. The result is base entities, then
			// facet lines, then this list.
			epeaList.AddRange(this.EmployeePaymentEventTimeAllocation.ToList());
			return base.GetListForAttach().Concat(this._lineCollectionFacet.GetListForAttach()).Concat(epeaList);
		}

		/// <inheritdoc />
		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForDelete()
		{
			// Delete list: this event, every allocation row, each row's BankingDetails and every
			// time-allocation row. The null first argument means there are no updates, and the
			// facet's list comes first in the merge, then this one, then the base list.
			var entities = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>() {this};
			entities.AddRange(this.EmployeePaymentEventAllocation);
			entities.AddRange(this.EmployeePaymentEventAllocation.Select(epa => epa.BankingDetails));
			entities.AddRange(this.EmployeePaymentEventTimeAllocation);
			var changeList = new VALNEVIK.Huxley.BusinessLayer.Core.ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>(null, entities);
			return this._lineCollectionFacet.GetChangeListForDelete()
			                               .MergeWith(changeList)
			                               .MergeWith(base.GetChangeListForDelete());
		}

		/// <inheritdoc />
		public override void PrepareForUpdate()
		{
			// Same order as PrepareForInsert: base, lines, cached amounts, then syncing the
			// allocation and time-allocation rows with the staged data.
			base.PrepareForUpdate();
			this._lineCollectionFacet.PrepareForUpdate();
			this.CachedAmount = GetAmount();
			this.CachedTaxAmount = 0;
			
			this.PrepareEmployeePaymentEventAllocation();
			this.PrepareEmployeePaymentEventTimeAllocation();
		}

		/// <summary>
		/// Matches rows and value objects on TimeSheetId, ActivitySlipId and HoursPaid. Example: a
		/// row for one timesheet at 8 hours with a value object for the same timesheet at 7.5 hours
		/// removes the 8-hour row and adds a new 7.5-hour row.
		/// </summary>
		private void PrepareEmployeePaymentEventTimeAllocation()
		{

			// Iterates over a snapshot (ToList) because rows are removed from the set inside the
			// loop.
			foreach (EmployeePaymentEventTimeAllocation timeAllocation in this.EmployeePaymentEventTimeAllocation.ToList())
			{
				if (!TimeAllocationData.Any(c=>c.TimeSheetId == timeAllocation.TimeSheetId 
				                               && c.ActivitySlipId == timeAllocation.ActivitySlipId 
				                               && c.HoursPaid == timeAllocation.HoursPaid))
				{
					// This list is read later by GetChangeListForUpdate, which then clears it; the
					// row leaves the collection so a later PrepareForUpdate does not queue it again.
					this._oldTimeAllocationsToDelete.Add(timeAllocation);
					this.EmployeePaymentEventTimeAllocation.Remove(timeAllocation);
				}
			}
			
			// Any value object that no remaining row matches becomes a new row, prepared for
			// insert after being added.
			foreach (var timeAllocationVO in TimeAllocationData)
			{
				if (!this.EmployeePaymentEventTimeAllocation.Any(c=>c.TimeSheetId == timeAllocationVO.TimeSheetId 
					&& c.ActivitySlipId == timeAllocationVO.ActivitySlipId 
					&& c.HoursPaid == timeAllocationVO.HoursPaid))
				{
					var timeAllocation = VoToDbTransform.FillEmployeePaymentEventTimeAllocationEntityFromVO(timeAllocationVO);
					this.EmployeePaymentEventTimeAllocation.Add(timeAllocation);
					timeAllocation.PrepareForInsert();		
				}
			}
		}

		/// <summary>
		/// New staged allocations become new rows just as in InsertEmployeePaymentEventAllocation.
		/// For existing ones, the row with the same index gets its banking fields overwritten from
		/// the staged details; Single throws if no row or several rows have that index.
		/// </summary>
		private void PrepareEmployeePaymentEventAllocation()
		{
			foreach (KeyValuePair<int, IEmployeePaymentEventAllocation> kvp in this._employeePaymentEventAllocations)
			{
			    EmployeePaymentEventAllocation epea;
				if (kvp.Value.IsNew)
				{
					epea = (EmployeePaymentEventAllocation) kvp.Value;
					epea.AllocationIndex = kvp.Key;
					
					BankingDetails bankingDetails = new BankingDetails();
					SetUpBankingDetails(bankingDetails, kvp.Value.BankingDetails);
					epea.BankingDetails = bankingDetails;
					
					this.EmployeePaymentEventAllocation.Add(epea);
				}
				else
				{
					epea = this.EmployeePaymentEventAllocation.Single(epa => epa.AllocationIndex == kvp.Key);
					SetUpBankingDetails(epea.BankingDetails, kvp.Value.BankingDetails);
				}
			}
		}

		/// <inheritdoc />
		public override VALNEVIK.Huxley.BusinessLayer.API.Core.IChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> GetChangeListForUpdate()
		{
			// updatedList collects rows to save and deleteList rows to remove; both are merged
			// with the facet's change list and the base change list at the end.
			List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> updatedList = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();
			List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable> deleteList = new List<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>();
			
			// New allocation rows are saved together with their BankingDetails.
			foreach (EmployeePaymentEventAllocation epea in this.EmployeePaymentEventAllocation.Where(employeePaymentEventAllocation => employeePaymentEventAllocation.IsNew))
			{
				updatedList.Add(epea);
				updatedList.Add(epea.BankingDetails);
			}

			// Each key removed from the working dictionary is mapped back to the row with that
			// AllocationIndex, and both the row and its BankingDetails are deleted. Single throws
			// if the row is not in the set.
			foreach (EmployeePaymentEventAllocation removedEpea in this._employeePaymentEventAllocations.RemovedDictionary.Select(kvp => this.EmployeePaymentEventAllocation.Single(epa => epa.AllocationIndex == kvp.Key)))
			{
				deleteList.Add(removedEpea);
				deleteList.Add(removedEpea.BankingDetails);
			}

			// Queued time-allocation rows are passed on once; clearing the list stops a later call
			// from deleting them again.
			deleteList.AddRange(this._oldTimeAllocationsToDelete);
			this._oldTimeAllocationsToDelete.Clear();
			
			if (this.EmployeePaymentEventTimeAllocation.Count > 0)
			{
				// Rows with RecordID below 1 have not been stored yet, so only these are added to
				// the update list.
				var newTimeAllocations =
					from timeAllocation in this.EmployeePaymentEventTimeAllocation
					where timeAllocation.RecordID < 1
					select timeAllocation;

				updatedList.AddRange(newTimeAllocations);
			}
			
			return new ChangeList<VALNEVIK.Huxley.BusinessLayer.API.Core.IPersistable>(updatedList, deleteList)
			       				.MergeWith(this._lineCollectionFacet.GetChangeListForUpdate())
			       				.MergeWith(base.GetChangeListForUpdate());
		}

		/// <inheritdoc />
		public void Reverse()
		{
			// Each line reverses itself; the allocations are then cleared and the payment method
			// reset to NotSelected.
			foreach (IEmployeePaymentEventLineBase line in this.Lines)
			{
				((ISAPIEmployeePaymentEventLineBase) line).Reverse();
			}
			this._employeePaymentEventAllocations.Clear();
			this.EmployeePaymentMethod = (int)PaymentMethodEmployee.NotSelected;
		}
		
		/// <inheritdoc />
		public bool AreThesePropertiesDirty(List<string> properties)
		{
			// True when any dirty property name is in the given list; an empty list gives false.
			return DirtyPropertyNames.Any(properties.Contains);
		}
	}
}
