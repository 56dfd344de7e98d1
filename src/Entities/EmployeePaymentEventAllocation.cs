/*
 * Defines three persisted payroll entities that work with Entity Framework Core: a payment-event
 * allocation and the deduction, entitlement and expense line types. Every mapped property setter
 * follows the same sequence: it compares the new value with the old one, raises PropertyChanging,
 * stores the value, raises PropertyChanged, and then asks the injected change-detection service to
 * rescan. The navigation getters first call the lazy loader and the load invoker, then return the
 * backing field. Navigation setters also keep the matching foreign-key field in step. Clone copies
 * an entity. DuplicateItem copies it as a new record whose key is zero.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BusinessObject = VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject;
using IBusinessEntity = VALNEVIK.Huxley.Utilities.Context.IBusinessEntity;
using IEquatable = System.IEquatable<VALNEVIK.Huxley.API.Core.IDomainObject>;
using IEntityServices = VALNEVIK.Huxley.Utilities.Context.IEntityServices;
using ILoadInvoker = VALNEVIK.Huxley.Utilities.Context.ILoadInvoker;
using IForceDetectChanges = VALNEVIK.Huxley.Utilities.Context.IForceDetectChanges;
using ExceptionCodes = VALNEVIK.Huxley.API.ExceptionCodes;
using MappedAttribute = VALNEVIK.Huxley.BusinessLayer.Entities.MappedAttribute;
using IBankingDetails = VALNEVIK.Huxley.API.ValueObjects.IBankingDetails;
using SAPIValueObjectBankingDetails = VALNEVIK.Huxley.Services.API.ValueObjects.ISAPIBankingDetails;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using INotifyActiveRecordPropertyChanged = VALNEVIK.Huxley.API.Core.INotifyActiveRecordPropertyChanged<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventAllocation>;
using INotifyObjectPropertyChanged = VALNEVIK.Huxley.API.Core.INotifyObjectPropertyChanged<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventAllocation>;
using PropertyChangedEventHandler = VALNEVIK.Huxley.API.Core.NotifyObjectPropertyChangedEventHandler<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventAllocation>;
using IAPICloneable = VALNEVIK.Huxley.API.Core.ICloneable<VALNEVIK.Huxley.Services.API.PayrollAU.Entities.ISAPIEmployeePaymentEventAllocation>;
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    [Serializable]
    [Table("EmployeePaymentEventAllocation")]
    public partial class EmployeePaymentEventAllocation : BusinessObject, IBusinessEntity, IEquatable, ISAPIEmployeePaymentEventAllocation {

        
        #region Private Fields
        /// <summary>
        /// Primary key storage. Id, IEntityServices.RealId and ResetEntityId all read or write this
        /// field.
        /// </summary>
        private int _RecordID;
        /// <summary>
        /// Concurrency token mapped as a Timestamp column.
        /// </summary>
        private byte[] _ChangeCtr;
        /// <summary>
        /// Foreign key of the owning payment event. The EmployeePaymentEvent setter writes it
        /// directly; a value of 0 means no event is attached.
        /// </summary>
        private int _EmployeePaymentEventId;
        /// <summary>
        /// Kept as a raw int for the column. IEmployeePaymentEventAllocation.AllocationType
        /// converts it to and from the AllocationType enum.
        /// </summary>
        private int _AllocationType;
        private Decimal _AllocationAmount;
        private int _BankingDetailsId;
        private int _AllocationIndex;
        private Decimal _CalculatedAmount;
        
        
        /// <summary>
        /// Navigation backing fields. Unlike the navigation fields of the line classes further
        /// down, these two are not marked NonSerialized, so binary serialization includes them.
        /// </summary>
        private BankingDetails _BankingDetails;
        private EmployeePaymentEvent _EmployeePaymentEvent;
        
        /// <summary>
        /// EF Core lazy loader. The navigation getters call Load on it with the property name
        /// before they return the backing field.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        
        /// <summary>
        /// Called with the current navigation field value on every navigation read, right after
        /// lazy loading.
        /// </summary>
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// Change-detection hook behind IEntityServices.ForceDetectChanges. While it is null,
        /// property setters still raise their events but trigger no detection.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        #endregion
        

        #region Extensibility Method Definitions
        /// <summary>
        /// Hooks OnPropertyChangedEvent to this entity's own PropertyChanged event, so that handler
        /// runs after every property change raised through SendPropertyChanged.
        /// </summary>
        private void OnCreated() {
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        #endregion
        /// <summary>
        /// Banking-details value object exposed through
        /// IEmployeePaymentEventAllocation.BankingDetails. It is separate from the BankingDetails
        /// entity navigation, and each instance starts with its own new BankingDetailsVO.
        /// </summary>
        VALNEVIK.Huxley.API.ValueObjects.IBankingDetails _bankingDetailsVO = new BankingDetailsVO();

        /// <summary>
        /// Both navigations start as null. OnCreated must run in every constructor path so the
        /// PropertyChanged subscription exists, and the copy constructors reach it through this().
        /// </summary>
        public EmployeePaymentEventAllocation() {
            _BankingDetails = null;
            _EmployeePaymentEvent = null;
            OnCreated();
        }
        
        /// <summary>
        /// Injects the lazy loader and load invoker at construction. _ForceDetectChanges stays null
        /// until IEntityServices.SetServices supplies it.
        /// </summary>
        public EmployeePaymentEventAllocation(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Public Properties
        /// <summary>
        /// RecordID
        /// </summary>
            
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Key]
            [Column("RecordID")]
        
        public int RecordID{
            get { return _RecordID; }
			
			// Assigning the same value does nothing: no events fire and no change detection runs.
			// The same guard appears on every scalar setter in this file.
			set
            {
                if(_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// ChangeCtr
        /// </summary>
            
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]
            [Column("ChangeCtr")]
        
        public byte[] ChangeCtr{
            get { return _ChangeCtr; }
			
			// For a byte array, != compares references. Assigning a new array with identical bytes
			// therefore still counts as a change and raises the events.
			set
            {
                if(_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// EmployeePaymentEventId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("EmployeePaymentEventId")]
        
        public int EmployeePaymentEventId{
            get { return _EmployeePaymentEventId; }
			
			// Writing the id here does not touch _EmployeePaymentEvent, so the navigation and the
			// key can disagree until the navigation is reloaded or reassigned.
			set
            {
                if(_EmployeePaymentEventId != value)
                {
                    SendPropertyChanging();
                    _EmployeePaymentEventId = value;
                    SendPropertyChanged("EmployeePaymentEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// AllocationType
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("AllocationType")]
        
        public int AllocationType{
            get { return _AllocationType; }
			
			set
            {
                if(_AllocationType != value)
                {
                    SendPropertyChanging();
                    _AllocationType = value;
                    SendPropertyChanged("AllocationType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// AllocationAmount
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("AllocationAmount")]
        
        public Decimal AllocationAmount{
            get { return _AllocationAmount; }
			
			set
            {
                // Validation runs only when the value actually changes, and it runs before any
                // event is raised. A rejected value leaves the field and listeners untouched.
                if(_AllocationAmount != value)
                {
                    try {
                        // Trial conversion to SQL decimal(19,6), which allows at most 13 digits
                        // before the decimal point. For example, 9999999999999.5 passes, but
                        // 10000000000000 has 14 integer digits and fails. The converted result is
                        // discarded, so the field keeps the original decimal.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex) {
                        // Any exception from the conversion is wrapped in a HuxleyDataException
                        // carrying the decimal-limit code, with the original as the inner
                        // exception.
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.SD_NotSupported_DecimalExceeding28DigitLimitNotSupported, ex);
                    }
					
                    SendPropertyChanging();
                    _AllocationAmount = value;
                    SendPropertyChanged("AllocationAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// BankingDetailsId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("BankingDetailsId")]
        
        public int BankingDetailsId{
            get { return _BankingDetailsId; }
			
			set
            {
                // Like the other id setters, this changes only the key and leaves the
                // _BankingDetails navigation as it was.
                if(_BankingDetailsId != value)
                {
                    SendPropertyChanging();
                    _BankingDetailsId = value;
                    SendPropertyChanged("BankingDetailsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// AllocationIndex
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("AllocationIndex")]
        
        public int AllocationIndex{
            get { return _AllocationIndex; }
			
			set
            {
                if(_AllocationIndex != value)
                {
                    SendPropertyChanging();
                    _AllocationIndex = value;
                    SendPropertyChanged("AllocationIndex");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// CalculatedAmount
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("CalculatedAmount")]
        
        public Decimal CalculatedAmount{
            get { return _CalculatedAmount; }
			
			set
            {
                // Same precision check as AllocationAmount: the value must convert to
                // decimal(19,6) before it is stored, otherwise a HuxleyDataException is thrown and
                // nothing changes.
                if(_CalculatedAmount != value)
                {
                    try {
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch(Exception ex) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.SD_NotSupported_DecimalExceeding28DigitLimitNotSupported, ex);
                    }
					
                    SendPropertyChanging();
                    _CalculatedAmount = value;
                    SendPropertyChanged("CalculatedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// BankingDetails
        /// </summary>
            
        [MappedAttribute]
                
        public BankingDetails BankingDetails{
            get { 
                // The lazy loader loads by navigation name, so the string must match the property
                // name. After loading, the invoker receives the current field value, which may be
                // null.
                if (_LazyLoader != null) _LazyLoader.Load(this, "BankingDetails");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_BankingDetails);
                return _BankingDetails; 
            }
			
			set
            {   
                // Keeps both sides of the relationship consistent: the entity leaves the old
                // BankingDetails' EmployeePaymentEventAllocation collection, joins the new one,
                // and copies the new parent's RealId into the foreign key.
                var previous = _BankingDetails;
                if (previous != value)
                {
                    SendPropertyChanging();

                    if (previous != null)
                    {
                        // The field is cleared before the old parent's collection is updated. Any
                        // code reached from Remove that reads this field therefore sees null
                        // instead of the old parent.
                        _BankingDetails = null;
                        previous.EmployeePaymentEventAllocation.Remove(this);
                    }
                
                    _BankingDetails = value;
                
                    if (value != null)
                    {
                        value.EmployeePaymentEventAllocation.Add(this);
                        // The key is written to the field directly, so no separate
                        // BankingDetailsId change event fires. Only the single "BankingDetails"
                        // notification below is raised.
                        _BankingDetailsId = ((IEntityServices)value).RealId;
                    }
                    else {
                        // Setting the navigation to null resets the foreign key to 0.
                        _BankingDetailsId = 0;
                    }
                    SendPropertyChanged("BankingDetails");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				            

        /// <summary>
        /// EmployeePaymentEvent
        /// </summary>
            
        [MappedAttribute]
                
        public EmployeePaymentEvent EmployeePaymentEvent{
            get { 
                if (_LazyLoader != null) _LazyLoader.Load(this, "EmployeePaymentEvent");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_EmployeePaymentEvent);
                return _EmployeePaymentEvent; 
            }
			
			set
            {   
                // Mirrors the BankingDetails setter. The entity moves between the old and new
                // events' EmployeePaymentEventAllocation collections, and _EmployeePaymentEventId
                // becomes the new event's RealId, or 0 when set to null.
                var previous = _EmployeePaymentEvent;
                if (previous != value)
                {
                    SendPropertyChanging();

                    if (previous != null)
                    {
                        _EmployeePaymentEvent = null;
                        previous.EmployeePaymentEventAllocation.Remove(this);
                    }
                
                    _EmployeePaymentEvent = value;
                
                    if (value != null)
                    {
                        value.EmployeePaymentEventAllocation.Add(this);
                        _EmployeePaymentEventId = ((IEntityServices)value).RealId;
                    }
                    else {
                        _EmployeePaymentEventId = 0;
                    }
                    SendPropertyChanged("EmployeePaymentEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				        #endregion
        
        #region IEntityServices Explicit Interface Implementation
        /// <summary>
        /// Returns the stored key directly, with no lazy loading. Other entities read it when this
        /// object is assigned as their navigation target.
        /// </summary>
        int IEntityServices.RealId
        {
            get 
            {
                return _RecordID;
            }
        }    

        #endregion
        

    #region INotifyPropertyChanging and INotifyPropertyChanged implementation
        /// <summary>
        /// Both events are excluded from serialization, so a deserialized copy starts with no
        /// subscribers. Only a later OnCreated call, through a constructor, re-adds the internal
        /// handler.
        /// </summary>
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        
        /// <summary>
        /// Every PropertyChanging notification shares one static argument with an empty property
        /// name. Subscribers cannot tell which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if(PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// A new PropertyChangedEventArgs is built per call, carrying the literal name passed by
        /// each setter. The name must match the property for binding and for
        /// OnPropertyChangedEvent.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        
        #region IEntityServices Explicit Interface Implementation       
        /// <summary>
        /// Only fills services that are still null, and calls each factory only when its slot is
        /// empty. Services already passed to the constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) {
                _LazyLoader = lazyLoader.Invoke();
            }
            if (_LoadInvoker == null) {
                _LoadInvoker = loadInvoker.Invoke();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        /// <summary>
        /// After this call, navigation getters return their fields without loading, and
        /// ForceDetectChanges does nothing until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Every setter ends with this call. It is a no-op when no detection service has been
        /// supplied.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if(_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }                    
        }        

        /// <summary>
        /// Writes the key field directly, so no change events are raised and no change detection
        /// runs.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
                       
            _RecordID = default(int);              
        }
        #endregion
        
        
            
            

        #region Constructors

        /// <summary>
        /// Copy constructor used by Clone. It keeps the source's RecordID through Copy rather than
        /// resetting it.
        /// </summary>
        protected EmployeePaymentEventAllocation(EmployeePaymentEventAllocation other):this(other,false) {
        }

        /// <summary>
        /// Runs this() first so the navigations start null and the PropertyChanged handler is
        /// attached. Then it fills the fields from other, either as a duplicate or as a plain copy.
        /// </summary>
        protected EmployeePaymentEventAllocation(EmployeePaymentEventAllocation other, bool duplicate) : this() {
            if(duplicate) {
                Duplicate(other);
            } else {
            Copy(other);
			}
        }
		
        #endregion
        
        #region Public Instance Methods

        #region Property Overrides
        /// <summary>
        /// Exposes the mapped RecordID as the BusinessObject identifier.
        /// </summary>
        public override int Id
        {
              get
              {
                  return this.RecordID;
              }
        }

        #endregion

        #region IEmployeePaymentEventAllocation Members


        /// <summary>
        /// Copies the entity including its key and a clone of its BankingDetails entity.
        /// DuplicateItem is the variant that resets RecordID.
        /// </summary>
        public ISAPIEmployeePaymentEventAllocation Clone()
        {
            return new EmployeePaymentEventAllocation(this);
        }
        
        /// <summary>
        /// Shared by all instances of this class and passed to every PropertyChanging call.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs =
            new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
        /// <summary>
        /// CopyEntity runs first, and then the banking details are cloned so the new instance holds
        /// no references to the source's objects.
        /// </summary>
        protected void Copy(EmployeePaymentEventAllocation other)
        {
            CopyEntity(other);
            // The source's value object must be a BankingDetailsVO, or the cast throws
            // InvalidCastException.
            if (other._bankingDetailsVO != null)
                this._bankingDetailsVO = ((BankingDetailsVO)other._bankingDetailsVO).Clone();
            // Reading other.BankingDetails can trigger lazy loading on the source. Assigning the
            // clone through the setter adds this entity to the clone's
            // EmployeePaymentEventAllocation collection and takes the clone's RealId as
            // BankingDetailsId.
            if (other.BankingDetails != null)
                this.BankingDetails = other.BankingDetails.Clone();

        }
        
        /// <summary>
        /// Produces a new-record copy. The entity data is copied and the key is reset, but the
        /// BankingDetails entity navigation is not copied; only the banking-details value object is
        /// cloned.
        /// </summary>
        protected void Duplicate(EmployeePaymentEventAllocation other)
        {
            CopyEntity(other);
            // Goes through the RecordID setter, so when the copied key was non-zero, change events
            // and change detection fire on the new instance.
            this.RecordID = 0;
            // This interface property returns other._bankingDetailsVO, so the check is a null test
            // on the value object, not on the BankingDetails entity.
            if(((IEmployeePaymentEventAllocation)other).BankingDetails != null)
                this._bankingDetailsVO = ((SAPIValueObjectBankingDetails)other._bankingDetailsVO).Clone();
        }
        
        /// <summary>
        /// The interface-level BankingDetails is the value object, not the mapped BankingDetails
        /// entity. Setting it changes only _bankingDetailsVO and raises no change events.
        /// </summary>
        IBankingDetails IEmployeePaymentEventAllocation.BankingDetails
        {
            get
            {
                return this._bankingDetailsVO;
            }
            set
            {
                this._bankingDetailsVO = value;
            }
        }
        
        /// <summary>
        /// The setter goes through the int AllocationType property, so changes are notified and
        /// detected. Any stored int casts to the enum, including values that are not named members.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.AllocationType IEmployeePaymentEventAllocation.AllocationType
        {
            get
            {
                return (VALNEVIK.Huxley.API.Entities.AllocationType)this.AllocationType;
            }
            set
            {
                this.AllocationType = (int)value;
            }
        }

        #endregion

        #region ISAPIDuplicateable Members

        /// <summary>
        /// Uses the duplicate path of the copy constructor, so the returned allocation has RecordID
        /// 0.
        /// </summary>
        public ISAPIEmployeePaymentEventAllocation DuplicateItem() {
            return new EmployeePaymentEventAllocation(this, true);
    }

        #endregion
        #endregion
    }
    
    
    /// <summary>
    /// Deduction line on top of EmployeePaymentEventFinancialLine. It adds a payroll category key
    /// and a liability-paid flag, and reports Deduction as its category type.
    /// </summary>
    [Serializable]
    public class EmployeePaymentEventDeductionLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventDeductionLine {
        
        #region Private Fields
        private int _PayrollCategoryId;
        private bool _IsLiabilityPaid;
        
        
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        #endregion
        
        #region Public Static Fields
        
        /// <summary>
        /// Has the same value as the _Type set in the constructor.
        /// </summary>
        [NonSerialized]
        public static int EmployeePaymentEventDeductionLine_TypeId = 3;
        #endregion

        /// <summary>
        /// Sets the inherited _Type discriminator to 3 in every construction path, because the
        /// other constructors chain here.
        /// </summary>
        public EmployeePaymentEventDeductionLine() {
            _PayrollCategory = null;
            _Type = 3;
        }
        
        /// <summary>
        /// Stores the loaders in the inherited protected fields before any navigation can be read.
        /// </summary>
        public EmployeePaymentEventDeductionLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Public Properties
        /// <summary>
        /// PayrollCategoryId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("PayrollCategoryId")]
        
        public int PayrollCategoryId{
            get { return _PayrollCategoryId; }
			
			set
            {
                if(_PayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// IsLiabilityPaid
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("IsLiabilityPaid")]
        
        public bool IsLiabilityPaid{
            get { return _IsLiabilityPaid; }
			
			set
            {
                if(_IsLiabilityPaid != value)
                {
                    SendPropertyChanging();
                    _IsLiabilityPaid = value;
                    SendPropertyChanged("IsLiabilityPaid");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// PayrollCategory
        /// </summary>
            
        [MappedAttribute]
                
        private PayrollCategory PayrollCategory{
            // Private navigation. Its getter lazily loads by the name "PayrollCategory", then
            // passes the field to the load invoker.
            get { 
                if (_LazyLoader != null) _LazyLoader.Load(this, "PayrollCategory");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_PayrollCategory);
                return _PayrollCategory; 
            }
			
			// Unlike the allocation's navigations, this setter does not update a collection on the
			// category. It raises PropertyChanged before it rewrites _PayrollCategoryId, and the
			// key change itself gets no separate notification.
			set
            {                
                if(this._PayrollCategory != value)
                {
                    SendPropertyChanging();
                    this._PayrollCategory = value;
                    SendPropertyChanged("PayrollCategory");

                    // A null category sets the key to 0. Otherwise the key is the category's
                    // RealId.
                    if(value != null) {
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    } else {
                        this._PayrollCategoryId = 0;                        
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				
            

        /// <summary>
        /// PayrollCategoryId
        /// </summary>
        [MapPropertyFrom("PayrollCategoryId")]
        public int DeductionPayrollCategoryId {
            // Alias of PayrollCategoryId. Reads and writes go straight through, so writes get the
            // same change notification and detection.
            get {
                return this.PayrollCategoryId;
            }
            set {
                this.PayrollCategoryId = value;
            }
        }
        #endregion
        

        #region Constructors
        protected EmployeePaymentEventDeductionLine(EmployeePaymentEventDeductionLine other):this(other,false) {
        }

        /// <summary>
        /// Runs this() first so _Type is 3, then copies or duplicates from other depending on the
        /// flag. Duplicate is inherited.
        /// </summary>
        protected EmployeePaymentEventDeductionLine(EmployeePaymentEventDeductionLine other, bool duplicate) : this() {
            if(duplicate) 
			{
				Duplicate(other);
			} 
			else 
			{
                Copy(other);
            }
		}
        #endregion
        #region Public Instance Methods

        #region IEmployeePaymentEventLineBase Members
        
        /// <summary>
        /// Returns a copy made through the non-duplicate constructor path.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventDeductionLine(this);
        }
        #endregion

        #region IEmployeePaymentEventDeductionLine Members

        /// <summary>
        /// Delegates entirely to the base class Copy. This class adds no copying of its own fields
        /// here.
        /// </summary>
        protected void Copy(EmployeePaymentEventDeductionLine other)
        {
            base.Copy(other);
        }
        #endregion

        #region ISAPICloneable<ISAPIEmployeePaymentEventLineBase> Members

        /// <summary>
        /// Builds the copy through the duplicate path, which calls the inherited Duplicate.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem() {
            return new EmployeePaymentEventDeductionLine(this, true);
        }
        #endregion
        #region IEmployeePaymentEventFinancialLine Members
        
        /// <summary>
        /// Reports the deduction category id through the shared line contract. For example, a line
        /// with PayrollCategoryId 12 returns 12.
        /// </summary>
        public override int FacetPayrollCategoryId {
            get {
                return this.DeductionPayrollCategoryId;
            }
        }
        
          /// <summary>
          /// Fixed for this class, whatever category is stored.
          /// </summary>
          public override VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType FacetPayrollCategoryType {
                get {
                    return VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.Deduction;
                }
        }

        #endregion
        #endregion
    }
    
    
    /// <summary>
    /// Entitlement line on top of EmployeePaymentEventHourlyLine. It adds a payroll category key
    /// and navigation, and reports Entitlement as its category type.
    /// </summary>
    [Serializable]
    public class EmployeePaymentEventEntitlementLine : EmployeePaymentEventHourlyLine, ISAPIEmployeePaymentEventEntitlementLine {
        
        #region Private Fields
        private int _PayrollCategoryId;
        
        
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        #endregion
        
        #region Public Static Fields
        
        [NonSerialized]
        public static int EmployeePaymentEventEntitlementLine_TypeId = 4;
        #endregion

        /// <summary>
        /// Sets the inherited _Type discriminator to 4, matching
        /// EmployeePaymentEventEntitlementLine_TypeId. The other constructors chain here.
        /// </summary>
        public EmployeePaymentEventEntitlementLine() {
            _PayrollCategory = null;
            _Type = 4;
        }
        
        public EmployeePaymentEventEntitlementLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Public Properties
        /// <summary>
        /// PayrollCategoryId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("PayrollCategoryId")]
        
        public int PayrollCategoryId{
            get { return _PayrollCategoryId; }
			
			set
            {
                if(_PayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// PayrollCategory
        /// </summary>
            
        [MappedAttribute]
                
        private PayrollCategory PayrollCategory{
            // Loads the private navigation by name, then hands the field to the load invoker
            // before returning it.
            get { 
                if (_LazyLoader != null) _LazyLoader.Load(this, "PayrollCategory");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_PayrollCategory);
                return _PayrollCategory; 
            }
			
			// Raises PropertyChanged for the navigation before it updates _PayrollCategoryId:
			// RealId of the new category, or 0 for null. No collection on the category is
			// maintained.
			set
            {                
                if(this._PayrollCategory != value)
                {
                    SendPropertyChanging();
                    this._PayrollCategory = value;
                    SendPropertyChanged("PayrollCategory");

                    if(value != null) {
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    } else {
                        this._PayrollCategoryId = 0;                        
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				
            

        /// <summary>
        /// PayrollCategoryId
        /// </summary>
        [MapPropertyFrom("PayrollCategoryId")]
        public int EntitlementPayrollCategoryId {
            // Pass-through alias of PayrollCategoryId, so writes are notified and trigger
            // detection.
            get {
                return this.PayrollCategoryId;
            }
            set {
                this.PayrollCategoryId = value;
            }
        }
        #endregion
        

        #region Constructors
        protected EmployeePaymentEventEntitlementLine(EmployeePaymentEventEntitlementLine other):this(other,false) {
        }

        /// <summary>
        /// this() sets _Type to 4 first. The flag then selects the inherited Duplicate or this
        /// class's Copy.
        /// </summary>
        protected EmployeePaymentEventEntitlementLine(EmployeePaymentEventEntitlementLine other, bool duplicate) : this() {
            if(duplicate) 
			{
				Duplicate(other);
			} 
			else 
			{
                Copy(other);
            }
		}
        #endregion
        #region Public Instance Methods

        #region IEmployeePaymentEventLineBase Members
        
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventEntitlementLine(this);
        }
        #endregion

        #region IEmployeePaymentEventEntitlementLine Members

        /// <summary>
        /// Only forwards to the base class Copy.
        /// </summary>
        protected void Copy(EmployeePaymentEventEntitlementLine other)
        {
            base.Copy(other);
        }
        #endregion

        #region ISAPICloneable<ISAPIEmployeePaymentEventLineBase> Members

        /// <summary>
        /// Returns a copy made through the inherited Duplicate.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem() {
            return new EmployeePaymentEventEntitlementLine(this, true);
        }
        #endregion
        #region IEmployeePaymentEventHourlyLine Members
        
        /// <summary>
        /// Returns the same value as PayrollCategoryId through the entitlement alias.
        /// </summary>
        public override int FacetPayrollCategoryId {
            get {
                return this.EntitlementPayrollCategoryId;
            }
        }
        
          /// <summary>
          /// Constant Entitlement for every instance of this class.
          /// </summary>
          public override VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType FacetPayrollCategoryType {
                get {
                    return VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.Entitlement;
                }
        }
        #endregion
        #endregion
    }
    
    
    /// <summary>
    /// Expense line on top of EmployeePaymentEventFinancialLine. It adds a payroll category, an
    /// expense account and a liability-paid flag, and reports Expense as its category type.
    /// </summary>
    [Serializable]
    public class EmployeePaymentEventExpenseLine : EmployeePaymentEventFinancialLine, ISAPIEmployeePaymentEventExpenseLine {
        
        #region Private Fields
        private int _PayrollCategoryId;
        private int _ExpenseAccountId;
        private bool _IsLiabilityPaid;
        
        
        [NonSerialized]
        private Account _ExpenseAccount;
        
        [NonSerialized]
        private PayrollCategory _PayrollCategory;
        #endregion
        
        #region Public Static Fields
        
        [NonSerialized]
        public static int EmployeePaymentEventExpenseLine_TypeId = 5;
        #endregion

        /// <summary>
        /// Sets the inherited _Type discriminator to 5, matching
        /// EmployeePaymentEventExpenseLine_TypeId. Both private navigations start null.
        /// </summary>
        public EmployeePaymentEventExpenseLine() {
            _ExpenseAccount = null;
            _PayrollCategory = null;
            _Type = 5;
        }
        
        public EmployeePaymentEventExpenseLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this() {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Public Properties
        /// <summary>
        /// PayrollCategoryId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("PayrollCategoryId")]
        
        public int PayrollCategoryId{
            get { return _PayrollCategoryId; }
			
			set
            {
                if(_PayrollCategoryId != value)
                {
                    SendPropertyChanging();
                    _PayrollCategoryId = value;
                    SendPropertyChanged("PayrollCategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// ExpenseAccountId
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("ExpenseAccountId")]
        
        public int ExpenseAccountId{
            get { return _ExpenseAccountId; }
			
			set
            {
                if(_ExpenseAccountId != value)
                {
                    SendPropertyChanging();
                    _ExpenseAccountId = value;
                    SendPropertyChanged("ExpenseAccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// IsLiabilityPaid
        /// </summary>
            
        [MappedAttribute]        
        
        [Column("IsLiabilityPaid")]
        
        public bool IsLiabilityPaid{
            get { return _IsLiabilityPaid; }
			
			set
            {
                if(_IsLiabilityPaid != value)
                {
                    SendPropertyChanging();
                    _IsLiabilityPaid = value;
                    SendPropertyChanged("IsLiabilityPaid");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }                

        /// <summary>
        /// ExpenseAccount
        /// </summary>
            
        [MappedAttribute]
                
        private Account ExpenseAccount{
            // Lazily loads the account by the name "ExpenseAccount", then passes the field to the
            // load invoker.
            get { 
                if (_LazyLoader != null) _LazyLoader.Load(this, "ExpenseAccount");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_ExpenseAccount);
                return _ExpenseAccount; 
            }
			
			// Keeps _ExpenseAccountId in step with the account: its RealId, or 0 when cleared. The
			// id is written after PropertyChanged fires and without its own notification.
			set
            {                
                if(this._ExpenseAccount != value)
                {
                    SendPropertyChanging();
                    this._ExpenseAccount = value;
                    SendPropertyChanged("ExpenseAccount");

                    if(value != null) {
                        this._ExpenseAccountId = ((IEntityServices)value).RealId;
                    } else {
                        this._ExpenseAccountId = 0;                        
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				

        /// <summary>
        /// PayrollCategory
        /// </summary>
            
        [MappedAttribute]
                
        private PayrollCategory PayrollCategory{
            // Same load sequence as ExpenseAccount, for the payroll category navigation.
            get { 
                if (_LazyLoader != null) _LazyLoader.Load(this, "PayrollCategory");
                if(_LoadInvoker != null) _LoadInvoker.Invoke(_PayrollCategory);
                return _PayrollCategory; 
            }
			
			// Updates _PayrollCategoryId from the new category's RealId, or 0 for null, once the
			// navigation change has been announced.
			set
            {                
                if(this._PayrollCategory != value)
                {
                    SendPropertyChanging();
                    this._PayrollCategory = value;
                    SendPropertyChanged("PayrollCategory");

                    if(value != null) {
                        this._PayrollCategoryId = ((IEntityServices)value).RealId;
                    } else {
                        this._PayrollCategoryId = 0;                        
                    }
                    
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
				
            

        /// <summary>
        /// PayrollCategoryId
        /// </summary>
        [MapPropertyFrom("PayrollCategoryId")]
        public int ExpensePayrollCategoryId {
            // Alias of PayrollCategoryId for mapping. It reads and writes the same field through
            // the notifying setter.
            get {
                return this.PayrollCategoryId;
            }
            set {
                this.PayrollCategoryId = value;
            }
        }
        #endregion
        

        #region Constructors
        protected EmployeePaymentEventExpenseLine(EmployeePaymentEventExpenseLine other):this(other,false) {
        }

        /// <summary>
        /// this() sets _Type to 5 first. duplicateItem then selects the inherited Duplicate or this
        /// class's Copy.
        /// </summary>
        protected EmployeePaymentEventExpenseLine(EmployeePaymentEventExpenseLine other, bool duplicateItem) : this() {
            if(duplicateItem) 
			{
				Duplicate(other);
			} 
			else 
			{
                Copy(other);
            }
		}
        #endregion
        #region Public Instance Methods

        #region IEmployeePaymentEventLineBase Members
        
        public override ISAPIEmployeePaymentEventLineBase Clone()
        {
            return new EmployeePaymentEventExpenseLine(this);
        }
        #endregion

        #region IEmployeePaymentEventExpenseLine Members

        /// <summary>
        /// Forwards to the base class Copy without copying anything further.
        /// </summary>
        protected void Copy(EmployeePaymentEventExpenseLine other)
        {
            base.Copy(other);
        }
        #endregion

        #region ISAPICloneable<ISAPIEmployeePaymentEventLineBase> Members

        /// <summary>
        /// Produces the copy through the duplicate constructor path.
        /// </summary>
        public override ISAPIEmployeePaymentEventLineBase DuplicateItem() {
            return new EmployeePaymentEventExpenseLine(this, true);
        }
        #endregion
        #region IEmployeePaymentEventFinancialLine Members
        
        /// <summary>
        /// Returns the expense category id, the same value as PayrollCategoryId.
        /// </summary>
        public override int FacetPayrollCategoryId {
            get {
                return this.ExpensePayrollCategoryId;
            }
        }
        
          /// <summary>
          /// Fixed as Expense for this class.
          /// </summary>
          public override VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType FacetPayrollCategoryType {
                get {
                    return VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.Expense;
                }
        }

        #endregion
        #endregion
    }
    
}
