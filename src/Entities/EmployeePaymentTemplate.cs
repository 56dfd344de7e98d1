/*
 * Holds one payroll payment-template row as an Entity Framework Core entity, with mapped column
 * properties, lazily loaded navigation properties and three mapped child collections. Beside the
 * mapped data it keeps three working views that callers edit: a tracking list of lines, a tracking
 * dictionary of allocations keyed by allocation index, and a list of time-allocation value
 * objects. OnLoaded fills the allocation and time-allocation views from the loaded children; the
 * tracking line list is built on first use. PrepareForInsert or PrepareForUpdate pushes the views
 * back into the mapped collections. GetListForAttach and the GetChangeList methods then gather the
 * related rows to attach, insert or delete, so a Prepare call must come before its change-list
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

using API = VALNEVIK.Huxley.API;
using Services = VALNEVIK.Huxley.Services;
using BLayer = VALNEVIK.Huxley.BusinessLayer;
using Utiles = VALNEVIK.Huxley.Utilities;
using EntityAPI = VALNEVIK.Huxley.API.Entities;
using Entities =  VALNEVIK.Huxley.BusinessLayer.Entities;
using APIEnums = VALNEVIK.Huxley.API.Enums;
using EnumPayroll = VALNEVIK.Huxley.API.Enums.Payroll;
using APIExceptions = VALNEVIK.Huxley.API.ExceptionCodes;
using ExceptionCodes = VALNEVIK.Huxley.API.ExceptionCodes;
using API_BusinessLayer = VALNEVIK.Huxley.BusinessLayer.API;
using Core = VALNEVIK.Huxley.BusinessLayer.Core;
using EntityMappers = VALNEVIK.Huxley.BusinessLayer.EntityMappers;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.EntityMappers;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	/// <summary>
	/// Entity class which represents the entity 'EmployeePaymentTemplate'.<br /><br />
	/// 
	/// </summary>
	[Serializable]
	[Table("EmployeePaymentTemplate")]
	public class EmployeePaymentTemplate : Core.BusinessObject, Huxley.Utilities.Context.IBusinessEntity, global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged, Huxley.Utilities.Context.IEntityServices, ISAPIEmployeePaymentTemplate, IEmployeePaymentTemplate
	{


		/// <summary>
		/// Backing fields for the mapped columns; setters assign them only after the change checks
		/// in the matching property.
		/// </summary>
		private int _RecordID;

		/// <summary>
		/// Row-version value; the setter compares arrays by reference, so assigning a new array
		/// with identical bytes still raises change events.
		/// </summary>
		private Byte[] _ChangeCtr;

		private int _PayRunId;

		private int _CardId;

		private String _Address;

		private String _Memo;

		private String _TransactionNumber;

		private bool _ChequeAlreadyPrinted;

		private int _DeliveryStatus;

		private Nullable<Int32> _CategoryId;

		private decimal _NetAmount;

		private int _EmployeePaymentMethod;

		private bool _IsActive;

		private Nullable<Int32> _EtpReason;

	#pragma warning disable 1591

		/// <summary>
		/// Navigation targets are excluded from serialization, so a deserialized copy holds only
		/// the foreign-key ids until it is reloaded.
		/// </summary>
		[NonSerialized]
		private Card _Card;

		[NonSerialized]
		private Category _Category;

		[NonSerialized]
		private PayRun _PayRun;

	#pragma warning restore 1591

		/// <summary>
		/// Mapped child collections; the constructor fills them with NotifyingHashSet instances
		/// wired to the attach and detach hooks below.
		/// </summary>
		private ICollection<Entities.EmployeePaymentTemplateAllocation> _EmployeePaymentTemplateAllocation;

		private ICollection<Entities.EmployeePaymentTemplateLineBase> _EmployeePaymentTemplateLine;

		private ICollection<Entities.EmployeePaymentTemplateTimeAllocation> _EmployeePaymentTemplateTimeAllocation;


	#pragma warning disable 1591

		/// <summary>
		/// Services set by a constructor or by SetServices and dropped by ClearServices; while they
		/// are null, getters do not lazy load and change detection is not forced.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;

		[NonSerialized]
		protected Huxley.Utilities.Context.ILoadInvoker _LoadInvoker;

		[NonSerialized]
		protected Huxley.Utilities.Context.IForceDetectChanges _ForceDetectChanges;

	#pragma warning restore 1591

		/// <summary>
		/// Subscribes the inherited OnPropertyChangedEvent handler to this entity's own
		/// PropertyChanged event, so every setter that raises PropertyChanged reaches it.
		/// </summary>
		private void OnCreated()
		{
			PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
		}



		/// <summary>
		/// Working line list that callers edit; it is built lazily by TrackingLines and also
		/// records removed lines for the update and delete paths.
		/// </summary>
		private EntityTrackingCollection<IEmployeePaymentTemplateLineBase, ISAPIEmployeePaymentTemplateLineBase, EmployeePaymentTemplateLineBase> _lines;

		/// <summary>
		/// Value-object view of the time allocations; it is built lazily by TimeAllocationData and
		/// compared against the entities in PrepareEmployeePaymentTemplateTimeAllocation.
		/// </summary>
		private IList<IPayRunTimeAllocationData> _timeAllocationDataVOList;

		/// <summary>
		/// Starts empty for a new template and is replaced by OnLoaded for a loaded one; its keys
		/// become each allocation's AllocationIndex when the entities are prepared.
		/// </summary>
		private EntityTrackingDictionary<int, IEmployeePaymentTemplateAllocation, ISAPIEmployeePaymentTemplateAllocation> _employeePaymentTemplateAllocations = new EntityTrackingDictionary<int, IEmployeePaymentTemplateAllocation, ISAPIEmployeePaymentTemplateAllocation>();

		/// <summary>
		/// Filled by PrepareEmployeePaymentTemplateTimeAllocation and emptied by
		/// GetChangeListForUpdate, which turns its contents into deletes.
		/// </summary>
		private List<Entities.EmployeePaymentTemplateTimeAllocation> oldTimeAllocationsToDelete = new List<Entities.EmployeePaymentTemplateTimeAllocation>();

		/// <summary>
		/// Parameterless constructor used for new entities; the lazy-loading services stay null
		/// until they are supplied.
		/// </summary>
		public EmployeePaymentTemplate()
		{

			_Card = null;
			_Category = null;
			_PayRun = null;
			// Each collection receives this entity as its services owner plus attach and detach
			// callbacks, so adding a child sets the child's back reference and removing it clears
			// the reference.
			_EmployeePaymentTemplateAllocation = new Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateAllocation>((Huxley.Utilities.Context.IEntityServices) this, attach_EmployeePaymentTemplateAllocation, detach_EmployeePaymentTemplateAllocation);
			_EmployeePaymentTemplateLine = new Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateLineBase>((Huxley.Utilities.Context.IEntityServices) this, attach_EmployeePaymentTemplateLine, detach_EmployeePaymentTemplateLine);
			_EmployeePaymentTemplateTimeAllocation = new Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateTimeAllocation>((Huxley.Utilities.Context.IEntityServices) this, attach_EmployeePaymentTemplateTimeAllocation, detach_EmployeePaymentTemplateTimeAllocation);
			OnCreated();
		}

		/// <summary>
		/// Constructor that receives a lazy loader and a load invoker, so navigation and collection
		/// getters can load on first access; change detection is not set here and comes later
		/// through SetServices.
		/// </summary>
		public EmployeePaymentTemplate(ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
		{
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}

		/// <summary>Gets or sets the RecordID property.</summary>
		[MappedAttribute]
		[Key]
		[Column("RecordID")]
		public int RecordID {
			get { return _RecordID; }
			set {
				// Every mapped setter follows this pattern: an equal value does nothing; otherwise
				// it raises PropertyChanging, stores the value, raises PropertyChanged with the
				// name, and asks the context to detect changes.
				if(_RecordID != value) {
					this.SendPropertyChanging();
					_RecordID = value;
					this.SendPropertyChanged("RecordID");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the ChangeCtr property.</summary>
		[MappedAttribute]
		[Timestamp]
		[Column("ChangeCtr")]
		public Byte[] ChangeCtr {
			get { return _ChangeCtr; }
			set {
				if(_ChangeCtr != value) {
					this.SendPropertyChanging();
					_ChangeCtr = value;
					this.SendPropertyChanged("ChangeCtr");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the PayRunId property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("PayRunId")]
		public int PayRunId {
			get { return _PayRunId; }
			set {
				if(_PayRunId != value) {
					this.SendPropertyChanging();
					_PayRunId = value;
					this.SendPropertyChanged("PayRunId");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the CardId property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("CardId")]
		public int CardId {
			get { return _CardId; }
			set {
				if(_CardId != value) {
					this.SendPropertyChanging();
					_CardId = value;
					this.SendPropertyChanged("CardId");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the Address property.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		[StringLength(255)]
		[Column("Address")]
		public String Address {
			get { return _Address; }
			set {
				if(_Address != value) {
					this.SendPropertyChanging();
					_Address = value;
					this.SendPropertyChanged("Address");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the Memo property.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		[StringLength(255)]
		[Column("Memo")]
		public String Memo {
			get { return _Memo; }
			set {
				if(_Memo != value) {
					this.SendPropertyChanging();
					_Memo = value;
					this.SendPropertyChanged("Memo");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the TransactionNumber property.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		[StringLength(255)]
		[Column("TransactionNumber")]
		public String TransactionNumber {
			get { return _TransactionNumber; }
			set {
				if(_TransactionNumber != value) {
					this.SendPropertyChanging();
					_TransactionNumber = value;
					this.SendPropertyChanged("TransactionNumber");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the ChequeAlreadyPrinted property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("ChequeAlreadyPrinted")]
		public bool ChequeAlreadyPrinted {
			get { return _ChequeAlreadyPrinted; }
			set {
				if(_ChequeAlreadyPrinted != value) {
					this.SendPropertyChanging();
					_ChequeAlreadyPrinted = value;
					this.SendPropertyChanged("ChequeAlreadyPrinted");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the DeliveryStatus property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("DeliveryStatus")]
		public int DeliveryStatus {
			get { return _DeliveryStatus; }
			set {
				if(_DeliveryStatus != value) {
					this.SendPropertyChanging();
					_DeliveryStatus = value;
					this.SendPropertyChanged("DeliveryStatus");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the CategoryId property.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		[Column("CategoryId")]
		public Nullable<Int32> CategoryId {
			get { return _CategoryId; }
			set {
				if(_CategoryId != value) {
					this.SendPropertyChanging();
					_CategoryId = value;
					this.SendPropertyChanged("CategoryId");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the NetAmount property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("NetAmount")]
		public decimal NetAmount {
			get { return _NetAmount; }
			set {
				// Equal values skip the range check as well as the events.
				if (_NetAmount != value)
				{
				try {
					// Checks that the value fits decimal(19,6), which leaves 13 digits before the
					// point; a value such as 10,000,000,000,000 fails and is rethrown as a
					// HuxleyDataException with Entity_PropertyDataTooLarge. The converted result
					// is discarded, so the field keeps the value exactly as given.
					SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
				} catch (Exception e) {
					throw new Huxley.API.HuxleyDataException(ExceptionCodes.Entity_PropertyDataTooLarge, e);
				}
					this.SendPropertyChanging();
					_NetAmount = value;
					this.SendPropertyChanged("NetAmount");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the EmployeePaymentMethod property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("EmployeePaymentMethod")]
		public int EmployeePaymentMethod {
			get { return _EmployeePaymentMethod; }
			set {
				if(_EmployeePaymentMethod != value) {
					this.SendPropertyChanging();
					_EmployeePaymentMethod = value;
					this.SendPropertyChanged("EmployeePaymentMethod");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the IsActive property.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		[Column("IsActive")]
		public bool IsActive {
			get { return _IsActive; }
			set {
				if(_IsActive != value) {
					this.SendPropertyChanging();
					_IsActive = value;
					this.SendPropertyChanged("IsActive");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the EtpReason property.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		[Column("EtpReason")]
		public Nullable<Int32> EtpReason {
			get { return _EtpReason; }
			set {
				if(_EtpReason != value) {
					this.SendPropertyChanging();
					_EtpReason = value;
					this.SendPropertyChanged("EtpReason");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}



		/// <summary>Gets or sets the associated Card instance.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		private Card Card {
			get 
			{ 

				// Loads the reference through EF Core on first access; the invoker then gets the
				// loaded value, which may still be null.
				if(_LazyLoader != null) {
					_LazyLoader.Load(this, "Card");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._Card); }
				return _Card;
			
			}
			set
			{
				// The previous value is kept so this entity can be taken out of the old card's
				// EmployeePaymentTemplate collection before it joins the new one.
				Card previousValue = _Card;
				if (previousValue != value) {
					this.SendPropertyChanging();
					if (previousValue != null)
					{
						// The field is cleared before the removal, so if the removal leads back
						// into this setter with null, the equality check ends that call.
						_Card = null;
						previousValue.EmployeePaymentTemplate.Remove(this);
					}

					_Card = value;
					if (value != null)
					{
						value.EmployeePaymentTemplate.Add(this);
						// The foreign key is written to its field directly, so no separate CardId
						// change event is raised; clearing the card sets it to 0.
						_CardId = ((Huxley.Utilities.Context.IEntityServices) value).RealId;
					}
					else {
						_CardId = 0;
					}

					this.SendPropertyChanged("Card");
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the associated Category instance.</summary>
		/// <remarks>Optional.</remarks>
		[MappedAttribute]
		private Category Category {
			get 
			{ 

				if(_LazyLoader != null) {
					_LazyLoader.Load(this, "Category");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._Category); }
				return _Category;
			
			}
			set
			{
				// Unlike Card, this updates no inverse collection; it raises the changed event
				// first and then copies the id, leaving the id null when the category is cleared.
				if (_Category != value) {
					this.SendPropertyChanging();
					_Category = value;
					this.SendPropertyChanged("Category");

					if (value != null)
					{
						_CategoryId = ((Huxley.Utilities.Context.IEntityServices) value).RealId;
					}
					else {
						_CategoryId = null;
					}
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the associated PayRun instance.</summary>
		/// <remarks>Mandatory.</remarks>
		[MappedAttribute]
		private PayRun PayRun {
			get 
			{ 

				if(_LazyLoader != null) {
					_LazyLoader.Load(this, "PayRun");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._PayRun); }
				return _PayRun;
			
			}
			set
			{
				// The same as Category, but a cleared pay run sets the id to 0 because PayRunId is
				// not nullable.
				if (_PayRun != value) {
					this.SendPropertyChanging();
					_PayRun = value;
					this.SendPropertyChanged("PayRun");

					if (value != null)
					{
						_PayRunId = ((Huxley.Utilities.Context.IEntityServices) value).RealId;
					}
					else {
						_PayRunId = 0;
					}
					((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
				}
			}
		}

		/// <summary>Gets or sets the EmployeePaymentTemplateAllocation collection</summary>
		[MappedAttribute]
		public ICollection<Entities.EmployeePaymentTemplateAllocation> EmployeePaymentTemplateAllocation
		{
			get
			{
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentTemplateAllocation");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._EmployeePaymentTemplateAllocation); }
				return _EmployeePaymentTemplateAllocation;
			}
			set
			{
				// Replacing the collection keeps the attach and detach hooks only when the new
				// value is a NotifyingHashSet, which is then pointed at this entity; any other
				// collection type gets no back-reference wiring.
				_EmployeePaymentTemplateAllocation = value;
				if (value is Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateAllocation>) {
					((Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateAllocation>) value).InjectEntityServices(this);
				}
				((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
			}
		}
		/// <summary>Gets or sets the EmployeePaymentTemplateLine collection</summary>
		[MappedAttribute]
		public ICollection<Entities.EmployeePaymentTemplateLineBase> EmployeePaymentTemplateLine
		{
			get
			{
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentTemplateLine");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._EmployeePaymentTemplateLine); }
				return _EmployeePaymentTemplateLine;
			}
			set
			{
				_EmployeePaymentTemplateLine = value;
				if (value is Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateLineBase>) {
					((Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateLineBase>) value).InjectEntityServices(this);
				}
				((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
			}
		}
		/// <summary>Gets or sets the EmployeePaymentTemplateTimeAllocation collection</summary>
		[MappedAttribute]
		public ICollection<Entities.EmployeePaymentTemplateTimeAllocation> EmployeePaymentTemplateTimeAllocation
		{
			get
			{
				if (_LazyLoader != null) {
					_LazyLoader.Load(this, "EmployeePaymentTemplateTimeAllocation");
				}

		if (_LoadInvoker != null) { _LoadInvoker.Invoke(this._EmployeePaymentTemplateTimeAllocation); }
				return _EmployeePaymentTemplateTimeAllocation;
			}
			set
			{
				_EmployeePaymentTemplateTimeAllocation = value;
				if (value is Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateTimeAllocation>) {
					((Huxley.Utilities.Collections.NotifyingHashSet<Entities.EmployeePaymentTemplateTimeAllocation>) value).InjectEntityServices(this);
				}
				((Huxley.Utilities.Context.IEntityServices) this).ForceDetectChanges();
			}
		}

		/// <summary>
		/// The id given to related entities when they copy this entity's key into their foreign
		/// keys.
		/// </summary>
		int Huxley.Utilities.Context.IEntityServices.RealId {
			get { return _RecordID; }
		}

		/// <summary>Occurs when a property value is changing.</summary>
		[field: NonSerialized]
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		/// <summary>Occurs when a property value has changed.</summary>
		[field: NonSerialized]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


		/// <summary> Allows the indication that a property is changing its value. Fires an event.</summary>
		protected virtual void SendPropertyChanging()
		{
			// The shared static args carry an empty property name, so listeners of
			// PropertyChanging cannot tell which property is about to change.
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary> Allows the indication that a property has changed its value. Fires an event.</summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Each attach and detach hook raises PropertyChanging on this entity, then sets or clears
		/// the child's back reference.
		/// </summary>
		private void attach_EmployeePaymentTemplateAllocation(Entities.EmployeePaymentTemplateAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = this;
		}
		private void detach_EmployeePaymentTemplateAllocation(Entities.EmployeePaymentTemplateAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = null;
		}
		private void attach_EmployeePaymentTemplateLine(Entities.EmployeePaymentTemplateLineBase entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = this;
		}
		private void detach_EmployeePaymentTemplateLine(Entities.EmployeePaymentTemplateLineBase entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = null;
		}
		private void attach_EmployeePaymentTemplateTimeAllocation(Entities.EmployeePaymentTemplateTimeAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = this;
		}
		private void detach_EmployeePaymentTemplateTimeAllocation(Entities.EmployeePaymentTemplateTimeAllocation entity)
		{
			this.SendPropertyChanging();
			entity.EmployeePaymentTemplate = null;
		}

		void Huxley.Utilities.Context.IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<Huxley.Utilities.Context.ILoadInvoker> loadInvoker, Func<Huxley.Utilities.Context.IForceDetectChanges> forceDetectChanges)
		{
			// Each factory is called only when its service is still null, so services given
			// earlier, for example through the constructor, are kept.
			if (_LazyLoader == null) {
				_LazyLoader = lazyLoader();
			}
			if (_LoadInvoker == null) {
				_LoadInvoker = loadInvoker();
			}
			if (_ForceDetectChanges == null) {
				_ForceDetectChanges = forceDetectChanges();
			}
		}

		/// <summary>
		/// After this call, getters stop lazy loading and ForceDetectChanges does nothing until
		/// SetServices runs again.
		/// </summary>
		void Huxley.Utilities.Context.IEntityServices.ClearServices()	{
			_LazyLoader = null;
			_LoadInvoker = null;
			_ForceDetectChanges = null;
		}

		void Huxley.Utilities.Context.IEntityServices.ForceDetectChanges()	{
			if (_ForceDetectChanges != null) {
				_ForceDetectChanges.ForceDetectChanges();
			}
		}

		/// <summary>
		/// Writes the key field directly with no change events, returning the entity to the unsaved
		/// id of 0.
		/// </summary>
		void Huxley.Utilities.Context.IEntityServices.ResetEntityId()	{
			_RecordID = default;
		}


		/// <summary>
		/// The base-class identifier is the database key RecordID.
		/// </summary>
		public override int Id
		{
			get { return RecordID; }
		}

		static private global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);

		#region ISAPIEmployeePaymentTemplate & IEmployeePaymentTemplate

		/// <summary>
		/// Copy constructor used by Clone; the parameterless constructor runs first, so the new
		/// collections are empty and wired to this copy.
		/// </summary>
		protected EmployeePaymentTemplate(EmployeePaymentTemplate source) : this()
		{
			Copy(source);
		}

		protected void Copy(EmployeePaymentTemplate other)
		{
			this.CopyEntity(other);
			// Using TrackingLines rather than the field builds the source's line list first when
			// it does not exist yet.
			this._lines = other.TrackingLines.Clone();
			// Each cloned allocation passes through the attach hook, so its back reference points
			// at the copy.
			foreach (Entities.EmployeePaymentTemplateAllocation value in other.EmployeePaymentTemplateAllocation)
			{
				this.EmployeePaymentTemplateAllocation.Add((Entities.EmployeePaymentTemplateAllocation)value.Clone());
			}
			this._employeePaymentTemplateAllocations = other._employeePaymentTemplateAllocations.Clone();
			// Reading TimeAllocationData on the copy builds its list from the copy's
			// time-allocation collection, which is still empty here. Copying the time allocations
			// after this loop keeps that list from holding each item twice.
			if (other.TimeAllocationData != null)
			{
				foreach (IPayRunTimeAllocationData item in other.TimeAllocationData)
				{
					// The cast assumes every item is a PayRunTimeAllocationDataVO; any other
					// implementation throws InvalidCastException.
					this.TimeAllocationData.Add((IPayRunTimeAllocationData)((PayRunTimeAllocationDataVO)item).Clone());
				}
			}
			foreach (var timeAllocation in other.EmployeePaymentTemplateTimeAllocation)
			{
				this.EmployeePaymentTemplateTimeAllocation.Add(timeAllocation.Clone());
			}
		}

		/// <summary>
		/// Built once from the mapped line collection; later changes to that collection do not
		/// reach this list, and the Prepare methods copy its contents back.
		/// </summary>
		public EntityTrackingCollection<IEmployeePaymentTemplateLineBase, ISAPIEmployeePaymentTemplateLineBase, EmployeePaymentTemplateLineBase> TrackingLines
		{
			get
			{
				if (Object.Equals(_lines, null))
				{
					_lines = new EntityTrackingCollection<IEmployeePaymentTemplateLineBase, ISAPIEmployeePaymentTemplateLineBase, EmployeePaymentTemplateLineBase>(this.EmployeePaymentTemplateLine.Cast<IEmployeePaymentTemplateLineBase>());
				}
				return _lines;
			}
		}

		/// <summary>
		/// Exposes the same tracking object as a plain list, so edits through Lines are recorded by
		/// TrackingLines.
		/// </summary>
		public IList<IEmployeePaymentTemplateLineBase> Lines
		{
			get { return TrackingLines; }
		}

		/// <summary>
		/// Call after loading to rebuild the allocation dictionary and time-allocation list from
		/// the mapped children.
		/// </summary>
		public void OnLoaded()
		{
			// The key is AllocationIndex; two allocations with the same index make ToDictionary
			// throw ArgumentException.
			_employeePaymentTemplateAllocations = new EntityTrackingDictionary<int, IEmployeePaymentTemplateAllocation, ISAPIEmployeePaymentTemplateAllocation>(
				EmployeePaymentTemplateAllocation.ToDictionary(epta => epta.AllocationIndex, epta =>  (IEmployeePaymentTemplateAllocation) epta)
				);
			// Copies each entity's stored BankingDetails into the banking details exposed through
			// the allocation interface, keyed by the same index.
			EmployeePaymentTemplateAllocation.ForEach(epta => SetUpBankingDetailsVO(_employeePaymentTemplateAllocations[epta.AllocationIndex].BankingDetails, epta.BankingDetails));
			
			// The list is cleared before it is refilled, so rows already built by the lazy getter
			// are not added twice.
			TimeAllocationData.Clear();
			foreach (var timeAllocation in EmployeePaymentTemplateTimeAllocation)
			{
				TimeAllocationData.Add(SetupTimeAllocationVOFromEntity((timeAllocation)));
			}
			

		}
	
		/// <summary>
		/// Copies the seven banking fields from the interface view into a BankingDetails entity;
		/// SetUpBankingDetailsVO copies the same fields the other way.
		/// </summary>
		private void SetUpBankingDetails(Entities.BankingDetails bankingDetails, IBankingDetails bankingDetailsVO)
		{
			bankingDetails.BankNumber = bankingDetailsVO.BankNumber;
			bankingDetails.AccountNumber = bankingDetailsVO.AccountNumber;
			bankingDetails.ABAAccountNumber = bankingDetailsVO.ABAAccountNumber;
			bankingDetails.AccountName = bankingDetailsVO.AccountName;
			bankingDetails.Detail1 = bankingDetailsVO.Detail1;
			bankingDetails.Detail2 = bankingDetailsVO.Detail2;
			bankingDetails.Detail3 = bankingDetailsVO.Detail3;
		}

		private void SetUpBankingDetailsVO(IBankingDetails bankingDetailsVO, Entities.BankingDetails bankingDetails)
		{
			bankingDetailsVO.BankNumber = bankingDetails.BankNumber;
			bankingDetailsVO.AccountNumber = bankingDetails.AccountNumber;
			bankingDetailsVO.ABAAccountNumber = bankingDetails.ABAAccountNumber;
			bankingDetailsVO.AccountName = bankingDetails.AccountName;
			bankingDetailsVO.Detail1 = bankingDetails.Detail1;
			bankingDetailsVO.Detail2 = bankingDetails.Detail2;
			bankingDetailsVO.Detail3 = bankingDetails.Detail3;
		}

		#region clone

		/// <summary>
		/// Returns a copy made by the copy constructor: lines, allocations, the allocation
		/// dictionary, time-allocation data and time-allocation entities are all cloned.
		/// </summary>
		public ISAPIEmployeePaymentTemplate Clone()
		{
			return new EmployeePaymentTemplate(this);
		}

		#endregion

		#region insert

		public override void PrepareForInsert()
		{
			base.PrepareForInsert();
			// Lines edited through the tracking list are pushed into the mapped collection, which
			// sets their back reference, and each is then prepared for insert.
			foreach (IEmployeePaymentTemplateLineBase line in Lines)
			{
				this.EmployeePaymentTemplateLine.Add((EmployeePaymentTemplateLineBase)line);
				((EmployeePaymentTemplateLineBase)line).PrepareForInsert();
			}

            // Allocations and time allocations are turned into entities only after the lines have
            // been prepared.
            InsertEmployeePaymentTemplateAllocation();
			InsertEmployeePaymentTemplateTimeAllocation();
		}

        /// <summary>
        /// In this method the name EmployeePaymentTemplateAllocation refers to the entity type in
        /// the declaration and to this entity's collection property in the Add call.
        /// </summary>
        private void InsertEmployeePaymentTemplateAllocation()
        {
            foreach (var kvp in _employeePaymentTemplateAllocations)
            {
                // The cast requires every dictionary value to be an
                // EmployeePaymentTemplateAllocation entity.
                EmployeePaymentTemplateAllocation epa = (EmployeePaymentTemplateAllocation)kvp.Value;
                // Aligns the entity with its key; an entry stored under key 2 gets AllocationIndex
                // 2, which the later lookups by index rely on.
                epa.AllocationIndex = kvp.Key;
                // A new BankingDetails row is built from the interface view's banking details
                // rather than reusing the interface object.
                BankingDetails bankingDetails = new BankingDetails();
                SetUpBankingDetails(bankingDetails, kvp.Value.BankingDetails);
                epa.BankingDetails = bankingDetails;
                EmployeePaymentTemplateAllocation.Add(epa);
            }
        }

		private void InsertEmployeePaymentTemplateTimeAllocation()
		{
			foreach (var timeAllocationVO in TimeAllocationData)
			{
				// Each value object becomes a new entity and joins the mapped collection before it
				// is prepared for insert.
				var timeAllocationEntity = VoToDbTransform.FillEmployeePaymentTemplateTimeAllocationFromVO(timeAllocationVO);
				this.EmployeePaymentTemplateTimeAllocation.Add(timeAllocationEntity);
				timeAllocationEntity.PrepareForInsert();
			}
		}

		/// <summary>
		/// Collects the stored related rows that must be attached to the context: existing and
		/// removed lines contribute their own attach lists, followed by allocations, banking
		/// details and time allocations.
		/// </summary>
		public override IEnumerable<API_BusinessLayer.Core.IPersistable> GetListForAttach()
		{
			var items = new List<API_BusinessLayer.Core.IPersistable>();
			// New lines are left out because they have no stored row; removed lines are kept so
			// their deletes can be tracked.
			items.AddRange(Lines.Where(l => !l.IsNew).Cast<API_BusinessLayer.Core.IPersistable>());
			items.AddRange(TrackingLines.Removed.Cast<API_BusinessLayer.Core.IPersistable>());

			List<API_BusinessLayer.Core.IPersistable> childEntities = new List<API_BusinessLayer.Core.IPersistable>();
			foreach (API_BusinessLayer.Core.IPersistable i in items)
			{
				childEntities.AddRange(i.GetListForAttach());
			}

            // Only allocations that are not new are attached, each together with its
            // BankingDetails.
            foreach (var kvp in _employeePaymentTemplateAllocations)
            {
                if (!kvp.Value.IsNew)
                {
                    childEntities.Add((API_BusinessLayer.Core.IPersistable)kvp.Value);
                    // Single requires exactly one allocation with that index and throws when none
                    // or several match.
                    var epa = EmployeePaymentTemplateAllocation.Single(employeePaymentTemplateAllocation => (employeePaymentTemplateAllocation.AllocationIndex == kvp.Key));
                    childEntities.Add(epa.BankingDetails);
                }
            }

			// All time allocations are added, including ones not saved yet.
			childEntities.AddRange(EmployeePaymentTemplateTimeAllocation.ToList().Cast<API_BusinessLayer.Core.IPersistable>());
			
			return base.GetListForAttach().Concat(childEntities);
		}

		public override API_BusinessLayer.Core.IChangeList<API_BusinessLayer.Core.IPersistable> GetChangeListForDelete()
		{
			List<API_BusinessLayer.Core.IPersistable> insertItems = new List<API_BusinessLayer.Core.IPersistable>();
			// The delete list starts with this entity.
			List<API_BusinessLayer.Core.IPersistable> deleteItems = new List<API_BusinessLayer.Core.IPersistable>() { this };
			// New lines are skipped because they were never stored; removed lines, in the next
			// loop, are deleted in every case.
			foreach (IEmployeePaymentTemplateLineBase line in TrackingLines)
			{
				if (!line.IsNew)
				{
					var changeList = (line as API_BusinessLayer.Core.IPersistable).GetChangeListForDelete();
					insertItems.AddRange(changeList.ItemsToInsert);
					deleteItems.AddRange(changeList.ItemsToDelete);
				}
			}
			foreach (IEmployeePaymentTemplateLineBase line in TrackingLines.Removed)
			{
				var changeList = (line as API_BusinessLayer.Core.IPersistable).GetChangeListForDelete();
				insertItems.AddRange(changeList.ItemsToInsert);
				deleteItems.AddRange(changeList.ItemsToDelete);
			}
		
			// Allocations, their banking details and time allocations are deleted along with the
			// template.
			deleteItems.AddRange(this.EmployeePaymentTemplateAllocation.Cast<API_BusinessLayer.Core.IPersistable>());
			deleteItems.AddRange(this.EmployeePaymentTemplateAllocation.Select(epa => epa.BankingDetails).Cast<API_BusinessLayer.Core.IPersistable>());
			deleteItems.AddRange(this.EmployeePaymentTemplateTimeAllocation.Cast<API_BusinessLayer.Core.IPersistable>());

			// The gathered inserts and deletes are merged with the base class's change list.
			return new Core.ChangeList<API_BusinessLayer.Core.IPersistable>(insertItems, deleteItems).MergeWith(base.GetChangeListForDelete());
		}

		#endregion

		#region update

		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			// Reading Lines here also creates the tracking list when it is missing, which
			// GetChangeListForUpdate needs because it reads the field directly.
			foreach (IEmployeePaymentTemplateLineBase line in Lines)
			{
				this.EmployeePaymentTemplateLine.Add((EmployeePaymentTemplateLineBase)line);
				(line as API_BusinessLayer.Core.IPersistable).PrepareForUpdate();
			}
			// Lines removed from the tracking list are also taken out of the mapped collection
			// when they are still in it.
			foreach (IEmployeePaymentTemplateLineBase line in TrackingLines.Removed)
			{
				if (this.EmployeePaymentTemplateLine.Contains((EmployeePaymentTemplateLineBase)line))
				{
					this.EmployeePaymentTemplateLine.Remove((EmployeePaymentTemplateLineBase)line);
				}
			}
			PrepareEmployeePaymentTemplateAllocation();
			PrepareEmployeePaymentTemplateTimeAllocation();
		}

		/// <summary>
		/// Time allocations match when TimeSheetId, ActivitySlipId and HoursPaid are all equal. For
		/// example, a stored (5, 7, 8.0) and an edited (5, 7, 7.5) do not match, so the old row is
		/// deleted and a new one inserted; rows are never updated in place.
		/// </summary>
		private void PrepareEmployeePaymentTemplateTimeAllocation()
		{
			// ToList takes a snapshot, so items can be removed from the collection inside the
			// loop.
			foreach (var timeAllocation in EmployeePaymentTemplateTimeAllocation.ToList())
			{
				// Entities with no matching value object are queued for deletion and removed from
				// the collection.
				if (!TimeAllocationData.Any(c => ((c.TimeSheetId == timeAllocation.TimeSheetId) && (c.ActivitySlipId == timeAllocation.ActivitySlipId) && (c.HoursPaid == timeAllocation.HoursPaid))))
				{
					oldTimeAllocationsToDelete.Add(timeAllocation);
					EmployeePaymentTemplateTimeAllocation.Remove(timeAllocation);
				}
			}

			foreach (var timeAllocationVO in TimeAllocationData)
			{
				// Value objects with no matching entity become new entities prepared for insert.
				if (!EmployeePaymentTemplateTimeAllocation.Any(c => ((c.TimeSheetId == timeAllocationVO.TimeSheetId) && (c.ActivitySlipId == timeAllocationVO.ActivitySlipId) && (c.HoursPaid == timeAllocationVO.HoursPaid))))
				{
					var timeAllotation = VoToDbTransform.FillEmployeePaymentTemplateTimeAllocationFromVO(timeAllocationVO);
					this.EmployeePaymentTemplateTimeAllocation.Add(timeAllotation);
					timeAllotation.PrepareForInsert();
				}
			}
		}
		
        /// <summary>
        /// New dictionary entries become entities the same way as on insert; existing ones have
        /// their stored banking details overwritten from the interface view. Entries removed from
        /// the dictionary are handled in GetChangeListForUpdate.
        /// </summary>
        private void PrepareEmployeePaymentTemplateAllocation()
        {
            
            foreach (var kvp in _employeePaymentTemplateAllocations)
            {
                EmployeePaymentTemplateAllocation epa;
                if (kvp.Value.IsNew)
                {
                    epa = (EmployeePaymentTemplateAllocation)kvp.Value;
                    epa.AllocationIndex = kvp.Key;
                    var bankingDetails = new BankingDetails();
                    SetUpBankingDetails(bankingDetails, kvp.Value.BankingDetails);
                    epa.BankingDetails = bankingDetails;
                    EmployeePaymentTemplateAllocation.Add(epa);
                }
                else
                {
                    // Single requires exactly one allocation with this key as its AllocationIndex.
                    epa = EmployeePaymentTemplateAllocation.Single(employeePaymentTemplateAllocation => (employeePaymentTemplateAllocation.AllocationIndex == kvp.Key));
                    SetUpBankingDetails(epa.BankingDetails, kvp.Value.BankingDetails);
                }
            }
        }
	
		///<inheritdoc/>
		public override API_BusinessLayer.Core.IChangeList<API_BusinessLayer.Core.IPersistable> GetChangeListForUpdate()
		{
			// Expects PrepareForUpdate to have run, which builds the tracking lines and queues the
			// time-allocation changes used here.
			List<API_BusinessLayer.Core.IPersistable> insertItems = new List<API_BusinessLayer.Core.IPersistable>();
			List<API_BusinessLayer.Core.IPersistable> deleteItems = new List<API_BusinessLayer.Core.IPersistable>();
			// New lines contribute their insert lists, existing lines their update lists, and
			// removed lines their delete lists.
			foreach (IEmployeePaymentTemplateLineBase line in _lines)
			{
				if (line.IsNew)
				{
                    var changeList = (line as API_BusinessLayer.Core.IPersistable).GetChangeListForInsert();
                    insertItems.AddRange(changeList.ItemsToInsert);
				}
				else
				{
					var changeList = (line as API_BusinessLayer.Core.IPersistable).GetChangeListForUpdate();
					insertItems.AddRange(changeList.ItemsToInsert);
					deleteItems.AddRange(changeList.ItemsToDelete);
				}
			}
			foreach (IEmployeePaymentTemplateLineBase line in _lines.Removed)
			{
				var changeList = (line as API_BusinessLayer.Core.IPersistable).GetChangeListForDelete();
				insertItems.AddRange(changeList.ItemsToInsert);
				deleteItems.AddRange(changeList.ItemsToDelete);
			}

            // New allocations created by PrepareEmployeePaymentTemplateAllocation are inserted
            // together with their banking details.
            foreach (var epa in EmployeePaymentTemplateAllocation)
            {
                if (epa.IsNew)
                {
                    insertItems.Add(epa);
                    insertItems.Add(epa.BankingDetails);
                }
            }

            // Each key removed from the dictionary is resolved to its allocation by index, and
            // that row and its banking details are deleted.
            foreach (var kvp in _employeePaymentTemplateAllocations.RemovedDictionary)
            {
                var epa = EmployeePaymentTemplateAllocation.Single(employeePaymentTemplateAllocation => (employeePaymentTemplateAllocation.AllocationIndex == kvp.Key));
                deleteItems.Add(epa);
                deleteItems.Add(epa.BankingDetails);
            }

			// The queue is cleared after use, so a second call does not repeat these deletes.
			deleteItems.AddRange(oldTimeAllocationsToDelete);
			oldTimeAllocationsToDelete.Clear();

			if (EmployeePaymentTemplateTimeAllocation.Count > 0)
			{
				foreach (var timeAllocation in EmployeePaymentTemplateTimeAllocation)
				{
					// A RecordID below 1 marks an entity created during PrepareForUpdate; matched
					// existing rows are neither inserted nor updated.
					if (timeAllocation.RecordID < 1) //Only make changes to new allocations
					{
						insertItems.Add(timeAllocation);
					}
				}
			}

			
			return new Core.ChangeList<API_BusinessLayer.Core.IPersistable>(insertItems, deleteItems).MergeWith(base.GetChangeListForUpdate());
		}

		#endregion

		#region IEmployeePaymentTemplate

		/// <summary>
		/// Exposes the integer column as the payment-method enum; the cast does no range check, so
		/// an unknown number becomes an unnamed enum value.
		/// </summary>
		[Core.MapPropertyFrom("EmployeePaymentMethod")]
		EnumPayroll.PaymentMethodEmployee IEmployeePaymentTemplate.PaymentMethod
		{
			get { return ((EnumPayroll.PaymentMethodEmployee)EmployeePaymentMethod); }
			set { EmployeePaymentMethod = ((int)value); }
		}

		/// <summary>
		/// Returns the tracking dictionary itself, so callers' additions and removals are what the
		/// insert and update paths see.
		/// </summary>
		IDictionary<int, IEmployeePaymentTemplateAllocation> IEmployeePaymentTemplate.EmployeePaymentTemplateAllocations
		{
			get { return this._employeePaymentTemplateAllocations; }
		}

		/// <summary>
		/// Never returns null; on first read it builds value objects from the mapped time
		/// allocations, and after that the list is independent of the entities.
		/// </summary>
		public IList<IPayRunTimeAllocationData> TimeAllocationData
		{
			get
			{
				if (this._timeAllocationDataVOList == null)
				{
					this._timeAllocationDataVOList = new List<IPayRunTimeAllocationData>();
					foreach (var timeAllocation in EmployeePaymentTemplateTimeAllocation)
					{
						var timeAllocationVO = SetupTimeAllocationVOFromEntity(timeAllocation);
						this._timeAllocationDataVOList.Add(timeAllocationVO);
					}
				}
				return _timeAllocationDataVOList;
			}
		}

		/// <summary>
		/// Casts between the integer column and DocumentAction in both directions without checking
		/// the range.
		/// </summary>
		Huxley.API.Enums.DocumentAction IEmployeePaymentTemplate.DeliveryStatus
		{
			get
			{
				return ((Huxley.API.Enums.DocumentAction)DeliveryStatus);
			}
			set
			{
				DeliveryStatus = ((int)value);
			}
		}

		/// <summary>
		/// Goes through the CardId setter, so change events and change detection still run.
		/// </summary>
		public int EmployeeId
		{
			get { return CardId; }
			set { CardId = value; }
		}

		Huxley.API.ValueObjects.EtpCodeType? IEmployeePaymentTemplate.EtpReason
		{
			get
			{
				var etpReason = EtpReason;
				return etpReason.HasValue ? (Huxley.API.ValueObjects.EtpCodeType)etpReason.Value : (Huxley.API.ValueObjects.EtpCodeType?)null;
			}
			set
			{
				// A null enum stores null; any other value stores its integer.
				EtpReason = value == null ? null : (int)value;
			}
		}

		public decimal CalculatedNetAmount
		{
			get
			{
				// Earnings lines plus hourly wage lines, minus deduction, before-tax super,
				// after-tax super and tax lines. For example 1000 + 200 - 50 - 30 - 0 - 250 = 870.
				// Lines of other kinds add nothing, and the stored NetAmount is neither read nor
				// changed.
				return ((decimal) (Lines.OfType<IEmployeePaymentTemplateLine>().Sum(l => l.Amount.Value) +
						   Lines.OfType<IEmployeePaymentTemplateHourlyWagesLine>().Sum(l => l.Amount.Value)
					- Lines.OfType<IEmployeePaymentTemplateDeductionLine>().Sum(l => l.Amount.Value)
					- Lines.OfType<IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine>().Sum(l => l.Amount.Value)
					- Lines.OfType<IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine>().Sum(l => l.Amount.Value)
					- Lines.OfType<IEmployeePaymentTemplateTaxLine>().Sum(l => l.Amount.Value)));
			}
		}

		/// <summary>
		/// A plain in-memory value with no change events and no column attribute, unlike the mapped
		/// properties.
		/// </summary>
		public decimal? FinalPayNormalGrossPay { get; set; }

		#endregion

		/// <summary>
		/// The value object carries only the three fields used for matching in
		/// PrepareEmployeePaymentTemplateTimeAllocation.
		/// </summary>
		private IPayRunTimeAllocationData SetupTimeAllocationVOFromEntity(EmployeePaymentTemplateTimeAllocation timeAllocationEntity)
		{
			var timeAllocationVO = new PayRunTimeAllocationDataVO(timeAllocationEntity.TimeSheetId, timeAllocationEntity.ActivitySlipId, timeAllocationEntity.HoursPaid);
			return timeAllocationVO;
		}

        #endregion

	}
}
