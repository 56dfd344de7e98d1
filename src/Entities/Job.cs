/*
 * Holds one job record mapped to the "Job" table, as a change-notifying entity whose setters check
 * values before storing them and then ask an injected service to detect changes. Navigation
 * properties keep both sides of each relation in step: the reference setters update the related
 * collection and the matching foreign-key field, and the collections are NotifyingHashSets whose
 * attach and detach callbacks set each child's back-reference. Getters load related data on access
 * through the Entity Framework lazy loader and a load invoker, but only once those services are
 * present. The services come from the two-argument constructor or from SetServices.
 * Interface-level setters also write TrackingReference holders, which OnLoaded reseeds from the
 * loaded values before it collects the ids of child jobs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Data.SqlTypes;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using IJob = VALNEVIK.Huxley.API.Entities.IJob;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using ISAPIJob = VALNEVIK.Huxley.Services.API.Entities.ISAPIJob;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities {
	/// <summary>
	/// Every mapped scalar setter follows one pattern: if the value differs, raise
	/// PropertyChanging, store the field, raise PropertyChanged with the property's name, then call
	/// ForceDetectChanges, which does nothing until SetServices has supplied a detector.
	/// </summary>
	[global::System.Serializable]
	[global::System.ComponentModel.DataAnnotations.Schema.Table("Job")]
	public class Job : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIJob, ILoadable, ILoadExecutor {


		#region Static fields

		
		/// <summary>
		/// One shared instance with an empty property name is used for every PropertyChanging
		/// raise, so a listener cannot tell from the arguments which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		#endregion

		#region Private fields

		
		private Int32 _RecordID;
		/// <summary>
		/// Row-version bytes; the property carries the Timestamp attribute.
		/// </summary>
		private Byte[] _ChangeCtr;
		private decimal _OpenIncome;
		private decimal _OpenCosts;
		private decimal _OpenExpenses;
		private double _PercentCompleted;
		private Nullable<System.DateTime> _StartDate;
		private Nullable<System.DateTime> _EndDate;
		/// <summary>
		/// Parent job id; the ParentPtrJob setter keeps this in step with _ParentPtrJob, but
		/// writing ParentPtr directly does not touch the navigation field.
		/// </summary>
		private Nullable<Int32> _ParentPtr;
		/// <summary>
		/// Customer card id; kept in step with _Card only through the Card setter.
		/// </summary>
		private Nullable<Int32> _CustomerCardId;
		private Boolean _IsTrackReimbursements;
		private Boolean _IsHeader;
		private String _Identifier;
		private Boolean _IsActive;
		private String _Name;
		private String _Description;
		private String _Contact;
		private String _Manager;
		private decimal _CachedTotalBudget;
		private decimal _CachedBudgetedAmountCompleted;
		private Nullable<global::System.Guid> _UID;
		private System.DateTime _LastModified;
		private Card _Card;
		private Job _ParentPtrJob;
		private ICollection<EmployeePaymentEventFinancialLineJobAllocation> _EmployeePaymentEventFinancialLineJobAllocation;
		private ICollection<EmployeePayrollDetailsFinancialLine> _EmployeePayrollDetailsLine;
		/// <summary>
		/// Child jobs of this job, whose ParentPtrJob points here.
		/// </summary>
		private ICollection<Job> _Record;
		private ICollection<JobBalance> _JobBalance;
		private ICollection<JobBudget> _JobBudget;
		private JobCache _JobCache;
		private ICollection<JobRegister> _JobRegister;
		/// <summary>
		/// The three services are NonSerialized, so a deserialized copy has none until SetServices
		/// runs. While they are null, getters return the raw fields and ForceDetectChanges does
		/// nothing.
		/// </summary>
		[NonSerialized]
		protected ILazyLoader _LazyLoader;
		[NonSerialized]
		protected ILoadInvoker _LoadInvoker;
		[NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
		#endregion


		#region Associated Properties

		
		/// <summary>
		/// These holders are written by the explicit interface setters and replaced in OnLoaded
		/// with ones built from the loaded value passed as both constructor arguments.
		/// </summary>
		private TrackingReference<double> _trackedPercentComplete = new TrackingReference<double>();
		/// <summary>
		/// Exposed as TrackSystemModifyPercentComplete; OnLoaded only sets its Value and does not
		/// replace it like the others.
		/// </summary>
		private TrackingReference<double> _trackedHeaderPercentComplete = new TrackingReference<double>();
		private TrackingReference<decimal> _trackedCachedTotalBudget = new TrackingReference<decimal>();
		private TrackingReference<decimal> _trackedCachedBudgetedAmountCompleted = new TrackingReference<decimal>();
		private TrackingReference<bool> _trackedIsHeader = new TrackingReference<bool>();
		/// <summary>
		/// Ids of child jobs, filled by LoadChildJobs; Children and ChildrenTrackingCollection both
		/// expose this same list.
		/// </summary>
		private readonly IList<Int32> _children = new List<Int32>();
		private TrackingReference<Nullable<Int32>> _trackedParentJobId = new TrackingReference<Nullable<Int32>>();

		#endregion


		/// <summary>
		/// Each collection is built as a NotifyingHashSet with this entity's attach and detach
		/// callbacks, so adding to or removing from the collection side also updates the child's
		/// reference to this job. OnCreated must run last so its handler is hooked up after the
		/// fields exist.
		/// </summary>
		public Job() {
			_Card = null;
			_ParentPtrJob = null;
			_EmployeePaymentEventFinancialLineJobAllocation = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePaymentEventFinancialLineJobAllocation>((IEntityServices)this, attach_EmployeePaymentEventFinancialLineJobAllocation, detach_EmployeePaymentEventFinancialLineJobAllocation);
			_EmployeePayrollDetailsLine = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePayrollDetailsFinancialLine>((IEntityServices)this, attach_EmployeePayrollDetailsLine, detach_EmployeePayrollDetailsLine);
			_Record = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<Job>((IEntityServices)this, attach_Record, detach_Record);
			_JobBalance = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBalance>((IEntityServices)this, attach_JobBalance, detach_JobBalance);
			_JobBudget = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBudget>((IEntityServices)this, attach_JobBudget, detach_JobBudget);
			_JobCache = null;
			_JobRegister = new global::VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobRegister>((IEntityServices)this, attach_JobRegister, detach_JobRegister);
			OnCreated();
		}
		
		/// <summary>
		/// Runs the default constructor first, which gives new collections, a new UID and the event
		/// hook, and then calls CopyEntity. Each non-null tracking reference of the source then
		/// takes the place of the default one created by this(). The _children list is not carried
		/// over, so a copy starts with no child ids.
		/// </summary>
		protected Job(Job source) : this() {
			CopyEntity(source);
			if (source._trackedParentJobId != null) {
				_trackedParentJobId = source._trackedParentJobId;
			}
			if (source._trackedPercentComplete != null) {
				_trackedPercentComplete = source._trackedPercentComplete;
			}
			if (source._trackedHeaderPercentComplete != null) {
				_trackedHeaderPercentComplete = source._trackedHeaderPercentComplete;
			}
			if (source._trackedCachedTotalBudget != null) {
				_trackedCachedTotalBudget = source._trackedCachedTotalBudget;
			}
			if (source._trackedIsHeader != null) {
				_trackedIsHeader = source._trackedIsHeader;
			}
			if (source._trackedCachedBudgetedAmountCompleted != null) {
				_trackedCachedBudgetedAmountCompleted = source._trackedCachedBudgetedAmountCompleted;
			}
		}

		/// <summary>
		/// Stores the loader and invoker straight away, so navigation getters load from the first
		/// access; _ForceDetectChanges stays null until SetServices supplies it.
		/// </summary>
		public Job(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
			_LazyLoader = lazyLoader;
			_LoadInvoker = loadInvoker;
		}
		
		/// <summary>
		/// The fields are written directly, so no change events fire for the new UID and timestamp.
		/// The handler is hooked to this object's own PropertyChanged, so it sees every
		/// SendPropertyChanged that follows.
		/// </summary>
		private void OnCreated() {
			_UID = Guid.NewGuid();
			_LastModified = DateUtility.NowForServices();
			PropertyChanged += OnPropertyChangedEvent;
		}
		
		public TrackingReference<Nullable<Int32>> TrackParentJobId {
			get {
				return _trackedParentJobId;
			}
		}
	
		public TrackingReference<double> TrackPercentComplete {
			get {
				return _trackedPercentComplete;
			}
		}
		
		/// <summary>
		/// Returns the header tracker; in this class only OnLoaded writes it, setting its Value to
		/// PercentCompleted.
		/// </summary>
		public TrackingReference<double> TrackSystemModifyPercentComplete {
			get {
				return _trackedHeaderPercentComplete;
			}
		}
					
		public TrackingReference<decimal> TrackCachedTotalBudget {
			get {
				return _trackedCachedTotalBudget;
			}
		}

		public TrackingReference<decimal> TrackCachedBudgetedAmountCompleted {
			get {
				return _trackedCachedBudgetedAmountCompleted;
			}
		}

		public TrackingReference<bool> TrackIsHeader {
			get
			{
				return _trackedIsHeader;
			}
		}

		#region Mapped properties

		
		/// <summary>
		/// Primary key. IEntityServices.RealId reads the same field, and the Card and ParentPtrJob
		/// setters of related jobs copy it into their foreign keys.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Key]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
		public Int32 RecordID
		{
			get
			{
				return _RecordID;
			}
			set
			{
				if (_RecordID != value)
				{
					SendPropertyChanging();
					_RecordID = value;
					SendPropertyChanged("RecordID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}


/// <summary>
/// Returns the key; LoadChildJobs records child jobs by this value.
/// </summary>
override public int Id { get { return RecordID;}}
		
		/// <summary>
		/// The != check compares array references, not contents, so assigning a new array holding
		/// the same bytes still raises both events.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Timestamp]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
		public Byte[] ChangeCtr
		{
			get
			{
				return _ChangeCtr;
			}
			set
			{
				if (_ChangeCtr != value)
				{
					SendPropertyChanging();
					_ChangeCtr = value;
					SendPropertyChanged("ChangeCtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// ConvertToPrecScale to precision 19, scale 6 is used only as a range check, and its
		/// result is discarded. A value with more than 13 digits before the point, such as
		/// 12345678901234, throws and is rethrown as HuxleyDataException with
		/// ENTITY_INVALID_PROPERTY before any event fires. A value such as 1234567890123.5 passes.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("OpenIncome")]
		public decimal OpenIncome
		{
			get
			{
				return _OpenIncome;
			}
			set
			{
				if (_OpenIncome != value)
				{
					try {
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex) {
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, ex);
					}
					SendPropertyChanging();
					_OpenIncome = value;
					SendPropertyChanged("OpenIncome");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Same decimal(19,6) check as OpenIncome; a failing value leaves the field unchanged.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("OpenCosts")]
		public decimal OpenCosts
		{
			get
			{
				return _OpenCosts;
			}
			set
			{
				if (_OpenCosts != value)
				{
					try {
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex) {
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, ex);
					}
					SendPropertyChanging();
					_OpenCosts = value;
					SendPropertyChanged("OpenCosts");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Same decimal(19,6) check as OpenIncome.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("OpenExpenses")]
		public decimal OpenExpenses
		{
			get
			{
				return _OpenExpenses;
			}
			set
			{
				if (_OpenExpenses != value)
				{
					try {
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex) {
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, ex);
					}
					SendPropertyChanging();
					_OpenExpenses = value;
					SendPropertyChanged("OpenExpenses");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// No range check, so any double is stored. IJob.IsHeader resets it to 0 when a job becomes
		/// a header.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("PercentCompleted")]
		public double PercentCompleted
		{
			get
			{
				return _PercentCompleted;
			}
			set
			{
				if (_PercentCompleted != value)
				{
					SendPropertyChanging();
					_PercentCompleted = value;
					SendPropertyChanged("PercentCompleted");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Null skips the check. A non-null value outside the SqlDateTime range, such as
		/// DateTime.MinValue, throws before any event fires, because the column is datetime.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("StartDate", TypeName="datetime")]
		public Nullable<System.DateTime> StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				if (_StartDate != value)
				{
					if(value.HasValue)
					{
						if(value.Value < (System.DateTime)SqlDateTime.MinValue || value.Value > (System.DateTime)SqlDateTime.MaxValue)
						{
							throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, "Invalid Date", new object[]{value});
						}
					}
					SendPropertyChanging();
					_StartDate = value;
					SendPropertyChanged("StartDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Same SqlDateTime range check as StartDate.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("EndDate", TypeName="datetime")]
		public Nullable<System.DateTime> EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				if (_EndDate != value)
				{
					if(value.HasValue)
					{
						if(value.Value < (System.DateTime)SqlDateTime.MinValue || value.Value > (System.DateTime)SqlDateTime.MaxValue)
						{
							throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, "Invalid Date", new object[]{value});
						}
					}
					SendPropertyChanging();
					_EndDate = value;
					SendPropertyChanged("EndDate");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Setting the id directly does not change ParentPtrJob or the parent's Record collection,
		/// and it does not update TrackParentJobId unless done through IJob.ParentJobId.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("ParentPtr")]
		public Nullable<Int32> ParentPtr
		{
			get
			{
				return _ParentPtr;
			}
			set
			{
				if (_ParentPtr != value)
				{
					SendPropertyChanging();
					_ParentPtr = value;
					SendPropertyChanged("ParentPtr");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CustomerCardId")]
		public Nullable<Int32> CustomerCardId
		{
			get
			{
				return _CustomerCardId;
			}
			set
			{
				if (_CustomerCardId != value)
				{
					SendPropertyChanging();
					_CustomerCardId = value;
					SendPropertyChanged("CustomerCardId");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsTrackReimbursements")]
		public Boolean IsTrackReimbursements
		{
			get
			{
				return _IsTrackReimbursements;
			}
			set
			{
				if (_IsTrackReimbursements != value)
				{
					SendPropertyChanging();
					_IsTrackReimbursements = value;
					SendPropertyChanged("IsTrackReimbursements");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// OnIsHeaderChanged runs after PropertyChanged and before ForceDetectChanges, so its
		/// nested setters raise their own events in between.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsHeader")]
		public Boolean IsHeader
		{
			get
			{
				return _IsHeader;
			}
			set
			{
				if (_IsHeader != value)
				{
					SendPropertyChanging();
					_IsHeader = value;
					SendPropertyChanged("IsHeader");
					OnIsHeaderChanged();
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		/// <summary>
		/// Making a job a header forces it active, turns reimbursement tracking off and clears
		/// CustomerCardId. _Card itself is left as it was, because only the id setter is used.
		/// Turning IsHeader off restores nothing.
		/// </summary>
		private void OnIsHeaderChanged() {
			if (IsHeader) {
				IsVisible = true;
				IsTrackingReimbursements = false;
				CustomerCardId = null;
			}
		}
		
		/// <summary>
		/// The StringLength(255) attribute is not enforced by this setter; longer strings are
		/// stored as given.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Identifier")]
		public String Identifier
		{
			get
			{
				return _Identifier;
			}
			set
			{
				if (_Identifier != value)
				{
					SendPropertyChanging();
					_Identifier = value;
					SendPropertyChanged("Identifier");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("IsActive")]
		public Boolean IsActive
		{
			get
			{
				return _IsActive;
			}
			set
			{
				if (_IsActive != value)
				{
					SendPropertyChanging();
					_IsActive = value;
					SendPropertyChanged("IsActive");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Name")]
		public String Name
		{
			get
			{
				return _Name;
			}
			set
			{
				if (_Name != value)
				{
					SendPropertyChanging();
					_Name = value;
					SendPropertyChanged("Name");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Description")]
		public String Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if (_Description != value)
				{
					SendPropertyChanging();
					_Description = value;
					SendPropertyChanged("Description");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Contact")]
		public String Contact
		{
			get
			{
				return _Contact;
			}
			set
			{
				if (_Contact != value)
				{
					SendPropertyChanging();
					_Contact = value;
					SendPropertyChanged("Contact");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.StringLength(255)]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("Manager")]
		public String Manager
		{
			get
			{
				return _Manager;
			}
			set
			{
				if (_Manager != value)
				{
					SendPropertyChanging();
					_Manager = value;
					SendPropertyChanged("Manager");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Same decimal(19,6) check as OpenIncome; ISAPIJob.CachedTotalBudget also writes
		/// TrackCachedTotalBudget.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CachedTotalBudget")]
		public decimal CachedTotalBudget
		{
			get
			{
				return _CachedTotalBudget;
			}
			set
			{
				if (_CachedTotalBudget != value)
				{
					try {
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex) {
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, ex);
					}
					SendPropertyChanging();
					_CachedTotalBudget = value;
					SendPropertyChanged("CachedTotalBudget");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("CachedBudgetedAmountCompleted")]
		public decimal CachedBudgetedAmountCompleted
		{
			get
			{
				return _CachedBudgetedAmountCompleted;
			}
			set
			{
				if (_CachedBudgetedAmountCompleted != value)
				{
					try {
					SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
					}
					catch (Exception ex) {
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, ex);
					}
					SendPropertyChanging();
					_CachedBudgetedAmountCompleted = value;
					SendPropertyChanged("CachedBudgetedAmountCompleted");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Nullable, but OnCreated gives every new instance a fresh Guid before any loaded value is
		/// assigned.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("UID")]
		public Nullable<global::System.Guid> UID
		{
			get
			{
				return _UID;
			}
			set
			{
				if (_UID != value)
				{
					SendPropertyChanging();
					_UID = value;
					SendPropertyChanged("UID");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Not nullable, so every change is range-checked; OnCreated's initial value bypasses this
		/// setter.
		/// </summary>
		[MappedAttribute()]
		[global::System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName="datetime")]
		public System.DateTime LastModified
		{
			get
			{
				return _LastModified;
			}
			set
			{
				if (_LastModified != value)
				{
					if(value < (System.DateTime)SqlDateTime.MinValue || value > (System.DateTime)SqlDateTime.MaxValue)
					{
						throw new global::VALNEVIK.Huxley.API.HuxleyDataException(global::VALNEVIK.Huxley.API.ExceptionCodes.ENTITY_INVALID_PROPERTY, "Invalid Date", new object[]{value});
					}
					SendPropertyChanging();
					_LastModified = value;
					SendPropertyChanged("LastModified");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

		/// <summary>
		/// The getter asks the lazy loader to load "Card", then passes the field, possibly null, to
		/// the invoker; both steps are skipped when the services are absent.
		/// </summary>
		[MappedAttribute()]
		public Card Card
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "Card"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_Card);}
				return _Card;
			}
			// The old value is read from the field without loading. _Card is cleared before
			// removing this job from the old card's Job collection, and set before adding to the
			// new one, so any callback that sets Card again finds the field already matching. The
			// foreign key is copied from the card's RealId; an unsaved card gives 0.
			set
			{
				var oldValue = _Card;
				if(oldValue != value) {
					SendPropertyChanging();
					if(oldValue != null) {
						_Card = null;
						oldValue.Job.Remove(this);
					}
					_Card = value;
					if(value != null) {
						value.Job.Add(this);
						_CustomerCardId = ((IEntityServices)value).RealId;
					} else {
						_CustomerCardId = null;
					}
					SendPropertyChanged("Card");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		/// <summary>
		/// Loads "ParentPtrJob" through the loader and invoker when present, like Card.
		/// </summary>
		[MappedAttribute()]
		public Job ParentPtrJob
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "ParentPtrJob"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_ParentPtrJob);}
				return _ParentPtrJob;
			}
			// If Remove or Add invokes the collection's detach or attach callback, that callback
			// sets ParentPtrJob again, and because the field was already updated it finds no
			// change and returns without recursing. Example: assigning a parent whose RecordID is
			// 42 sets _ParentPtr to 42 directly, so only the ParentPtrJob change event fires.
			set
			{
				var oldValue = _ParentPtrJob;
				if(oldValue != value) {
					SendPropertyChanging();
					if(oldValue != null) {
						_ParentPtrJob = null;
						oldValue.Record.Remove(this);
					}
					_ParentPtrJob = value;
					if(value != null) {
						value.Record.Add(this);
						_ParentPtr = ((IEntityServices)value).RealId;
					} else {
						_ParentPtr = null;
					}
					SendPropertyChanged("ParentPtrJob");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		public ICollection<EmployeePaymentEventFinancialLineJobAllocation> EmployeePaymentEventFinancialLineJobAllocation
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "EmployeePaymentEventFinancialLineJobAllocation"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_EmployeePaymentEventFinancialLineJobAllocation);}
				return _EmployeePaymentEventFinancialLineJobAllocation;
			}
			// Replaces the whole collection, then gives a NotifyingHashSet this entity's services.
			// No change events are raised, and the items' back-references are not updated here.
			set
			{
				_EmployeePaymentEventFinancialLineJobAllocation = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePaymentEventFinancialLineJobAllocation>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePaymentEventFinancialLineJobAllocation>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[MappedAttribute()]
		public ICollection<EmployeePayrollDetailsFinancialLine> EmployeePayrollDetailsLine
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "EmployeePayrollDetailsLine"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_EmployeePayrollDetailsLine);}
				return _EmployeePayrollDetailsLine;
			}
			set
			{
				_EmployeePayrollDetailsLine = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePayrollDetailsFinancialLine>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<EmployeePayrollDetailsFinancialLine>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[MappedAttribute()]
		public ICollection<Job> Record
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "Record"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_Record);}
				return _Record;
			}
			// Replacing the child-job collection does not change any child's ParentPtrJob or the
			// ids in _children.
			set
			{
				_Record = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<Job>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<Job>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[MappedAttribute()]
		public ICollection<JobBalance> JobBalance
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "JobBalance"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_JobBalance);}
				return _JobBalance;
			}
			set
			{
				_JobBalance = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBalance>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBalance>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[MappedAttribute()]
		public ICollection<JobBudget> JobBudget
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "JobBudget"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_JobBudget);}
				return _JobBudget;
			}
			set
			{
				_JobBudget = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBudget>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobBudget>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}
		
		[MappedAttribute()]
		public JobCache JobCache
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "JobCache"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_JobCache);}
				return _JobCache;
			}
			// One-to-one link: the field is cleared before the old cache's Job is set to null, and
			// set before the new cache's Job is set to this. A callback from JobCache back into
			// this setter therefore sees no change.
			set
			{
				var oldValue = _JobCache;
				if(oldValue != value) {
					SendPropertyChanging();
					if(oldValue != null) {
						_JobCache = null;
						oldValue.Job = null;
					}
					_JobCache = value;
					if(value != null) {
						value.Job = this;
					}
					SendPropertyChanged("JobCache");
					((IEntityServices)this).ForceDetectChanges();
				}
			}
		}
		
		[MappedAttribute()]
		public ICollection<JobRegister> JobRegister
		{
			get
			{
				if (_LazyLoader != null) { _LazyLoader.Load(this, "JobRegister"); }
				if (_LoadInvoker != null){_LoadInvoker.Invoke(_JobRegister);}
				return _JobRegister;
			}
			set
			{
				_JobRegister = value;
				if(value is VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobRegister>) {
					((VALNEVIK.Huxley.Utilities.Collections.NotifyingHashSet<JobRegister>)value).InjectEntityServices((IEntityServices)this);
				}
				((IEntityServices)this).ForceDetectChanges();
			}
		}

		#endregion

		#region Entity services

		/// <summary>
		/// Raw key value, which is 0 for an unsaved job or after ResetEntityId.
		/// </summary>
		int IEntityServices.RealId
		{
			get
			{
				return _RecordID;
			}
		}

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Builds new arguments on each call, unlike SendPropertyChanging, so listeners receive the
		/// property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The attach and detach callbacks are passed to the NotifyingHashSets in the constructor.
		/// Each one raises PropertyChanging on this job and then sets the child's reference to this
		/// job, or clears it on detach.
		/// </summary>
		private void attach_EmployeePaymentEventFinancialLineJobAllocation(EmployeePaymentEventFinancialLineJobAllocation entity)
		{
			SendPropertyChanging();
			entity.Job = this;
		}

		private void detach_EmployeePaymentEventFinancialLineJobAllocation(EmployeePaymentEventFinancialLineJobAllocation entity)
		{
			SendPropertyChanging();
			entity.Job = null;
		}

		private void attach_EmployeePayrollDetailsLine(EmployeePayrollDetailsFinancialLine entity)
		{
			SendPropertyChanging();
			entity.Job = this;
		}

		private void detach_EmployeePayrollDetailsLine(EmployeePayrollDetailsFinancialLine entity)
		{
			SendPropertyChanging();
			entity.Job = null;
		}

		/// <summary>
		/// Setting the child's ParentPtrJob runs that setter, which also updates the child's
		/// _ParentPtr from this job's RealId.
		/// </summary>
		private void attach_Record(Job entity)
		{
			SendPropertyChanging();
			entity.ParentPtrJob = this;
		}

		private void detach_Record(Job entity)
		{
			SendPropertyChanging();
			entity.ParentPtrJob = null;
		}

		private void attach_JobBalance(JobBalance entity)
		{
			SendPropertyChanging();
			entity.Job = this;
		}

		private void detach_JobBalance(JobBalance entity)
		{
			SendPropertyChanging();
			entity.Job = null;
		}

		private void attach_JobBudget(JobBudget entity)
		{
			SendPropertyChanging();
			entity.Job = this;
		}

		private void detach_JobBudget(JobBudget entity)
		{
			SendPropertyChanging();
			entity.Job = null;
		}

		private void attach_JobRegister(JobRegister entity)
		{
			SendPropertyChanging();
			entity.Job = this;
		}

		private void detach_JobRegister(JobRegister entity)
		{
			SendPropertyChanging();
			entity.Job = null;
		}

		/// <summary>
		/// Fills only the slots that are still null, so services given to the two-argument
		/// constructor or by an earlier call are kept. Each factory is invoked only for a missing
		/// slot.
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
		/// After this, getters stop loading and setters no longer reach a change detector until
		/// SetServices runs again.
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
		/// Writes the field directly, with no change events and no change detection.
		/// </summary>
		void IEntityServices.ResetEntityId()
		{
			_RecordID = 0;
		}

		#endregion

		#region Event bubbling and children linking

		/// <summary>
		/// The setter writes ParentPtr through ParentJobId and then the tracker, so only changes
		/// made through IJob reach TrackParentJobId.
		/// </summary>
		Nullable<Int32> IJob.ParentJobId {
			get
			{
				return ParentJobId;
			}
			set {
				ParentJobId = value;
				TrackParentJobId.Value = value;
			}
		}

		/// <summary>
		/// Updates both the mapped value and TrackPercentComplete; setting PercentCompleted on the
		/// class updates only the field.
		/// </summary>
		double IJob.PercentCompleted {
			get
			{
				return PercentCompleted;
			}
			set {
				PercentCompleted = value;
				TrackPercentComplete.Value = value;
			}
		}

		decimal ISAPIJob.CachedTotalBudget
		{
			get
			{
				return CachedTotalBudget;
			}
			set
			{
				CachedTotalBudget = value;
				TrackCachedTotalBudget.Value = value;
			}
		}

		decimal ISAPIJob.CachedBudgetedAmountCompleted
		{
			get
			{
				return CachedBudgetedAmountCompleted;
			}
			set
			{
				CachedBudgetedAmountCompleted = value;
				TrackCachedBudgetedAmountCompleted.Value = value;
			}
		}

		/// <summary>
		/// Order matters: IsHeader runs OnIsHeaderChanged, then the tracker is set, then
		/// PercentCompleted is zeroed through the class property. Example: a loaded job at 40
		/// becomes a header, so PercentCompleted becomes 0 while TrackPercentComplete.Value stays
		/// 40. The reset runs even when IsHeader was already true.
		/// </summary>
		bool IJob.IsHeader
		{
			get
			{
				return IsHeader;
			}
			set
			{
				IsHeader = value;
				TrackIsHeader.Value = value;

				if (IsHeader)
				{
					PercentCompleted = 0;
				}
			}
		}

		/// <summary>
		/// Gives the same list typed as IEnumerable; ChildrenTrackingCollection exposes it for
		/// editing.
		/// </summary>
		public IEnumerable<Int32> Children
		{
			get
			{
				return _children.AsEnumerable();
			}
		}

		public IList<Int32> ChildrenTrackingCollection
		{
			get
			{
				return _children;
			}
		}

		/// <summary>
		/// Alias of IsActive; MapPropertyFrom names the mapped property it stands for.
		/// </summary>
		[MapPropertyFrom("IsActive")]
		public Boolean IsVisible
		{
			get
			{
				return IsActive;
			}
			set
			{
				IsActive = value;
			}
		}

		[MapPropertyFrom("IsTrackReimbursements")]
		public Boolean IsTrackingReimbursements
		{
			get
			{
				return IsTrackReimbursements;
			}
			set
			{
				IsTrackReimbursements = value;
			}
		}

		/// <summary>
		/// Alias of ParentPtr, so setting it leaves ParentPtrJob and TrackParentJobId as they were.
		/// </summary>
		[MapPropertyFrom("ParentPtr")]
		public Nullable<Int32> ParentJobId
		{
			get
			{
				return ParentPtr;
			}
			set
			{
				ParentPtr = value;
			}
		}

		/// <summary>
		/// The setter casts to Card: null clears the card and its id, while an ICard of another
		/// type throws InvalidCastException.
		/// </summary>
		public ICard CustomerCard
		{
			get { return this.Card; }
			set
			{
				this.Card = (global::VALNEVIK.Huxley.BusinessLayer.Entities.Card)value;
			}
		}

		/// <summary>
		/// Each tracker except the header one is rebuilt with the loaded value passed as both
		/// constructor arguments. The header tracker keeps its instance and only gets Value.
		/// LoadChildJobs then reads Record, which triggers lazy loading when a loader is set.
		/// </summary>
		public void OnLoaded()
		{
			_trackedParentJobId = new TrackingReference<Int32?>(ParentPtr, ParentPtr);
			_trackedPercentComplete = new TrackingReference<Double>(PercentCompleted, PercentCompleted);
			_trackedHeaderPercentComplete.Value = PercentCompleted;
			_trackedCachedTotalBudget = new TrackingReference<decimal>(CachedTotalBudget, CachedTotalBudget);
			_trackedIsHeader = new TrackingReference<bool>(IsHeader, IsHeader);
			_trackedCachedBudgetedAmountCompleted = new TrackingReference<decimal>(CachedBudgetedAmountCompleted,
                CachedBudgetedAmountCompleted);
			LoadChildJobs();
		}

		private void LoadChildJobs()
		{
			// Adds a child's Id only when its TrackParentJobId.Value equals its OldValue. Example:
			// a child just loaded with parent 42 has both set to 42 by its own OnLoaded, so it is
			// included.
			var childJobs = Record.Where(j => j.TrackParentJobId.Value == j.TrackParentJobId.OldValue);
			foreach (var childJob in childJobs)
			{
				_children.Add(childJob.Id);
			}
		}

		/// <summary>
		/// Builds the copy through the protected copy constructor, so the clone gets new
		/// collections and an empty child-id list.
		/// </summary>
		public ISAPIJob Clone()
		{
			return new Job(this);
		}

		public bool UseSuppliedUid { get; set; }
		#endregion
	}
}
