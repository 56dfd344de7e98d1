/*
 * Holds one row of the BankingDetails table as an entity with change notification: ten scalar
 * columns and six child collections. Every scalar setter follows the same steps: compare with the
 * stored value, raise PropertyChanging, store, raise PropertyChanged, then ask the attached
 * change-detection service to run. Collection getters first ask the lazy loader and the load
 * invoker to fill the backing set, then return it. The three services can arrive through the
 * two-argument constructor or through SetServices, and ClearServices removes them, after which
 * loading and forced detection do nothing. CreateFromDynamic builds an instance from a row whose
 * column aliases all start with "BankingDetails".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The Table attribute maps the class to the BankingDetails table. Instances are
    /// [Serializable], but the service fields and event delegates are excluded from serialization,
    /// so a deserialized copy has no services until SetServices is called.
    /// </summary>
    [Table("BankingDetails")]
    [Serializable]
    public class BankingDetails : DatabaseEntityBase, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ICloneable<BankingDetails>
    {
        
        
        /// <summary>
        /// The Key attribute makes RecordID the primary key; IEntityServices.RealId and
        /// ResetEntityId read and write its backing field directly.
        /// </summary>
        [MappedAttribute()]
        [Key()]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                // String and int comparisons here are by value, so assigning the current value
                // raises no events and does not force detection. For example, setting BankName
                // from "X" to "X" does nothing.
                if ((this._RecordID != value))
                {
                    // Changing is raised before the field is written so that listeners can still
                    // read the old value; Changed follows the write, so listeners see the new one.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// The Timestamp attribute marks this column as the row-version concurrency token that
        /// Entity Framework Core compares on update.
        /// </summary>
        [MappedAttribute()]
        [Timestamp()]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                // For byte[] the != operator compares references, not contents, so assigning a new
                // array holding the same bytes still raises both events and forces detection.
                if ((this._ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("BankNumber")]
        public string BankNumber
        {
            get
            {
                return this._BankNumber;
            }
            set
            {
                if ((this._BankNumber != value))
                {
                    this.SendPropertyChanging();
                    this._BankNumber = value;
                    this.SendPropertyChanged("BankNumber");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("AccountNumber")]
        public string AccountNumber
        {
            get
            {
                return this._AccountNumber;
            }
            set
            {
                if ((this._AccountNumber != value))
                {
                    this.SendPropertyChanging();
                    this._AccountNumber = value;
                    this.SendPropertyChanged("AccountNumber");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("AccountName")]
        public string AccountName
        {
            get
            {
                return this._AccountName;
            }
            set
            {
                if ((this._AccountName != value))
                {
                    this.SendPropertyChanging();
                    this._AccountName = value;
                    this.SendPropertyChanged("AccountName");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("BankName")]
        public string BankName
        {
            get
            {
                return this._BankName;
            }
            set
            {
                if ((this._BankName != value))
                {
                    this.SendPropertyChanging();
                    this._BankName = value;
                    this.SendPropertyChanged("BankName");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("Detail1")]
        public string Detail1
        {
            get
            {
                return this._Detail1;
            }
            set
            {
                if ((this._Detail1 != value))
                {
                    this.SendPropertyChanging();
                    this._Detail1 = value;
                    this.SendPropertyChanged("Detail1");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("Detail2")]
        public string Detail2
        {
            get
            {
                return this._Detail2;
            }
            set
            {
                if ((this._Detail2 != value))
                {
                    this.SendPropertyChanging();
                    this._Detail2 = value;
                    this.SendPropertyChanged("Detail2");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("Detail3")]
        public string Detail3
        {
            get
            {
                return this._Detail3;
            }
            set
            {
                if ((this._Detail3 != value))
                {
                    this.SendPropertyChanging();
                    this._Detail3 = value;
                    this.SendPropertyChanged("Detail3");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Unlike the other text columns, which allow 255 characters, this one is limited to 9.
        /// </summary>
        [MappedAttribute()]
        [StringLength(9)]
        [Column("ABAAccountNumber")]
        public string ABAAccountNumber
        {
            get
            {
                return this._ABAAccountNumber;
            }
            set
            {
                if ((this._ABAAccountNumber != value))
                {
                    this.SendPropertyChanging();
                    this._ABAAccountNumber = value;
                    this.SendPropertyChanged("ABAAccountNumber");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        [StringLength(255)]
        [Column("FinancialInstitutionName")]
        public string FinancialInstitutionName
        {
            get
            {
                return this._FinancialInstitutionName;
            }
            set
            {
                if ((this._FinancialInstitutionName != value))
                {
                    this.SendPropertyChanging();
                    this._FinancialInstitutionName = value;
                    this.SendPropertyChanged("FinancialInstitutionName");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Each of the six collection properties follows the same pattern: load on read, inject
        /// services on write.
        /// </summary>
        [MappedAttribute()]
        public ICollection<AccountBankDetail> AccountBankDetail
        {
            get
            {
                // Entity Framework Core's ILazyLoader.Load takes the navigation name as a string,
                // so it must match the property name exactly. Renaming the property without
                // changing this literal stops lazy loading for it.
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "AccountBankDetail");
                }
                // The backing collection is handed to the load invoker after the lazy load,
                // whatever its current contents are.
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._AccountBankDetail);
                }
                // If a caller assigned null through the setter, null is returned here even after
                // both load calls.
                return this._AccountBankDetail;
            }
            // Unlike the scalar setters, this setter does no equality check and raises neither
            // PropertyChanging nor PropertyChanged. It stores the new collection, gives it this
            // entity's services only if it is a NotifyingHashSet, and always forces detection.
            set
            {
                this._AccountBankDetail = value;
                // Any other ICollection, such as a List, is stored as it is, without services
                // being injected.
                if ((value is NotifyingHashSet<AccountBankDetail>))
                {
                    ((NotifyingHashSet<AccountBankDetail>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<EmployeePayAllocation> EmployeePayAllocation
        {
            get
            {
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "EmployeePayAllocation");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._EmployeePayAllocation);
                }
                return this._EmployeePayAllocation;
            }
            set
            {
                this._EmployeePayAllocation = value;
                if ((value is NotifyingHashSet<EmployeePayAllocation>))
                {
                    ((NotifyingHashSet<EmployeePayAllocation>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<EmployeePaymentEventAllocation> EmployeePaymentEventAllocation
        {
            get
            {
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "EmployeePaymentEventAllocation");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._EmployeePaymentEventAllocation);
                }
                return this._EmployeePaymentEventAllocation;
            }
            set
            {
                this._EmployeePaymentEventAllocation = value;
                if ((value is NotifyingHashSet<EmployeePaymentEventAllocation>))
                {
                    ((NotifyingHashSet<EmployeePaymentEventAllocation>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<EmployeePaymentTemplateAllocation> EmployeePaymentTemplateAllocation
        {
            get
            {
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "EmployeePaymentTemplateAllocation");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._EmployeePaymentTemplateAllocation);
                }
                return this._EmployeePaymentTemplateAllocation;
            }
            set
            {
                this._EmployeePaymentTemplateAllocation = value;
                if ((value is NotifyingHashSet<EmployeePaymentTemplateAllocation>))
                {
                    ((NotifyingHashSet<EmployeePaymentTemplateAllocation>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<SupplierPaymentDetails> SupplierPaymentDetails
        {
            get
            {
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "SupplierPaymentDetails");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._SupplierPaymentDetails);
                }
                return this._SupplierPaymentDetails;
            }
            set
            {
                this._SupplierPaymentDetails = value;
                if ((value is NotifyingHashSet<SupplierPaymentDetails>))
                {
                    ((NotifyingHashSet<SupplierPaymentDetails>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<FormPaymentSettings> FormPaymentSettings
        {
            get
            {
                if ((this._LazyLoader != null))
                {
                    this._LazyLoader.Load(this, "FormPaymentSettings");
                }
                if ((this._LoadInvoker != null))
                {
                    this._LoadInvoker.Invoke(this._FormPaymentSettings);
                }
                return this._FormPaymentSettings;
            }
            set
            {
                this._FormPaymentSettings = value;
                if ((value is NotifyingHashSet<FormPaymentSettings>))
                {
                    ((NotifyingHashSet<FormPaymentSettings>)(value)).InjectEntityServices(this);
                }
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Each of the six collections starts as an empty NotifyingHashSet tied to this entity.
        /// Each is given an attach and a detach method from below, which set or clear the child's
        /// BankingDetails reference.
        /// </summary>
        public BankingDetails()
        {
            this._AccountBankDetail = new NotifyingHashSet<AccountBankDetail>(this, this.attach_AccountBankDetail, this.detach_AccountBankDetail);
            this._EmployeePayAllocation = new NotifyingHashSet<EmployeePayAllocation>(this, this.attach_EmployeePayAllocation, this.detach_EmployeePayAllocation);
            this._EmployeePaymentEventAllocation = new NotifyingHashSet<EmployeePaymentEventAllocation>(this, this.attach_EmployeePaymentEventAllocation, this.detach_EmployeePaymentEventAllocation);
            this._EmployeePaymentTemplateAllocation = new NotifyingHashSet<EmployeePaymentTemplateAllocation>(this, this.attach_EmployeePaymentTemplateAllocation, this.detach_EmployeePaymentTemplateAllocation);
            this._SupplierPaymentDetails = new NotifyingHashSet<SupplierPaymentDetails>(this, this.attach_SupplierPaymentDetails, this.detach_SupplierPaymentDetails);
            this._FormPaymentSettings = new NotifyingHashSet<FormPaymentSettings>(this, this.attach_FormPaymentSettings, this.detach_FormPaymentSettings);
            
        }
        
        /// <summary>
        /// Chaining to this() creates the six collections before the services are stored, so any
        /// getter called afterwards has a set to pass to the loaders. This constructor leaves the
        /// change-detection service empty; only SetServices fills it.
        /// </summary>
        public BankingDetails(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
                this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        
        /// <summary>
        /// The key is read from the backing field, so reading it triggers no lazy loading and no
        /// events.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }
        
        /// <summary>
        /// The three service fields are protected and non-serialized. Each may be null, and every
        /// use of them checks for null first.
        /// </summary>
        [NonSerializedAttribute()]
        protected ILazyLoader _LazyLoader;

        [NonSerializedAttribute()]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// This field is set only through SetServices. Until then, every ForceDetectChanges call
        /// made by a setter does nothing.
        /// </summary>
        [NonSerializedAttribute()]
        protected IForceDetectChanges _ForceDetectChanges;

        
        private int _RecordID;
        
        private byte[] _ChangeCtr;
        
        private string _BankNumber;
        
        private string _AccountNumber;
        
        private string _AccountName;
        
        private string _BankName;
        
        private string _Detail1;
        
        private string _Detail2;
        
        private string _Detail3;
        
        private string _ABAAccountNumber;
        
        private string _FinancialInstitutionName;
        
        /// <summary>
        /// The collection fields are not readonly: the collection setters and
        /// ResetBankingDetailsParent replace them outright.
        /// </summary>
        private ICollection<AccountBankDetail> _AccountBankDetail;

        private ICollection<EmployeePayAllocation> _EmployeePayAllocation;

        private ICollection<EmployeePaymentEventAllocation> _EmployeePaymentEventAllocation;

        private ICollection<EmployeePaymentTemplateAllocation> _EmployeePaymentTemplateAllocation;

        private ICollection<SupplierPaymentDetails> _SupplierPaymentDetails;

        private ICollection<FormPaymentSettings> _FormPaymentSettings;

        
        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, so
        /// subscribers are not serialized along with the entity.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangingEventHandler PropertyChanging;
        
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Every change notification passes the same shared args object with an empty property
        /// name, so listeners are not told which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate into a local first means a handler removed between the null
            // check and the call cannot cause a NullReferenceException.
            PropertyChangingEventHandler handler = this.PropertyChanging;
            if ((handler != null))
            {
                handler.Invoke(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Unlike the changing event, a new args object is created on each call, carrying the
        /// property name the setter passed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// The attach methods raise only PropertyChanging, never PropertyChanged, and then set the
        /// child's reference to this entity. The child's own BankingDetails setter decides what
        /// else happens.
        /// </summary>
        private void attach_AccountBankDetail(AccountBankDetail entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }
        
        /// <summary>
        /// Detaching sets the child's reference to null, so the child keeps no link to this entity
        /// afterwards.
        /// </summary>
        private void detach_AccountBankDetail(AccountBankDetail entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }

        private void attach_EmployeePayAllocation(EmployeePayAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }

        private void detach_EmployeePayAllocation(EmployeePayAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }

        private void attach_EmployeePaymentEventAllocation(EmployeePaymentEventAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }

        private void detach_EmployeePaymentEventAllocation(EmployeePaymentEventAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }

        private void attach_EmployeePaymentTemplateAllocation(EmployeePaymentTemplateAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }

        private void detach_EmployeePaymentTemplateAllocation(EmployeePaymentTemplateAllocation entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }

        private void attach_SupplierPaymentDetails(SupplierPaymentDetails entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }

        private void detach_SupplierPaymentDetails(SupplierPaymentDetails entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }

        private void attach_FormPaymentSettings(FormPaymentSettings entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = this;
        }

        private void detach_FormPaymentSettings(FormPaymentSettings entity)
        {
            this.SendPropertyChanging();
            entity.BankingDetails = null;
        }
        
        /// <summary>
        /// A single static instance is shared by every entity and every changing event.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// A slot is filled only while it is still null, so services given to the two-argument
        /// constructor are kept. Each factory is called only when its slot is empty: with a lazy
        /// loader already set, lazyLoader() is never invoked. Calling this a second time changes
        /// nothing unless ClearServices ran in between.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if ((this._LazyLoader == null))
            {
                this._LazyLoader = lazyLoader();
            }
            if ((this._LoadInvoker == null))
            {
                this._LoadInvoker = loadInvoker();
            }
            if ((this._ForceDetectChanges == null))
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }
        
        /// <summary>
        /// After this call, collection getters return their backing sets without loading, and
        /// setters still raise events but no longer force change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
        
        /// <summary>
        /// When no service is attached, for example on an instance built with new BankingDetails(),
        /// this does nothing.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if ((this._ForceDetectChanges != null))
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// The backing field is written directly, so no events are raised and detection is not
        /// forced. RealId reads 0 afterwards.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        /// <summary>
        /// The parameterless constructor runs first, so the copy gets fresh collections and no
        /// services before CopyEntity is applied to the source.
        /// </summary>
        protected BankingDetails(BankingDetails source) : this()
        {
            this.CopyEntity((source));
        }

        /// <summary>
        /// The clone is built through the protected copy constructor. It has no services and no
        /// event subscribers until they are attached again.
        /// </summary>
        public BankingDetails Clone()
        {
            return new BankingDetails(this);
        }

        /// <summary>
        /// The replacement set is created without this entity or attach and detach methods, so
        /// later changes to AccountBankDetail through this property no longer update each child's
        /// BankingDetails reference. Children in the previous set are no longer reachable through
        /// this entity.
        /// </summary>
        internal void ResetBankingDetailsParent()
        {
            this._AccountBankDetail = new NotifyingHashSet<AccountBankDetail>();
        }

        /// <summary>
        /// Each alias is the column name with the prefix "BankingDetails"; for example,
        /// BankingDetailsRecordID fills _RecordID. The result has no services and six empty
        /// collections from the parameterless constructor. The dynamic binder converts each value
        /// at runtime, so a null RecordID fails when it is converted to int.
        /// </summary>
        internal static BankingDetails CreateFromDynamic(dynamic dynObj)
        {
            // Only BankName is assigned through its property, so only that field raises change
            // events and forces change detection here; every other value goes straight into its
            // backing field. If a column alias is missing, the dynamic read fails at
            // runtime.
            var entity = new BankingDetails { 
                    _RecordID = dynObj.BankingDetailsRecordID,
                    _ChangeCtr = dynObj.BankingDetailsChangeCtr,
                    BankName = dynObj.BankingDetailsBankName,
                    _BankNumber = dynObj.BankingDetailsBankNumber,
                    _AccountNumber = dynObj.BankingDetailsAccountNumber,
                    _AccountName = dynObj.BankingDetailsAccountName,
                    _Detail1 = dynObj.BankingDetailsDetail1,
                    _Detail2 = dynObj.BankingDetailsDetail2,
                    _Detail3 = dynObj.BankingDetailsDetail3,
                    _ABAAccountNumber = dynObj.BankingDetailsABAAccountNumber,
                    _FinancialInstitutionName = dynObj.BankingDetailsFinancialInstitutionName,};

            // The entity is returned without SetServices, so the caller has to attach services
            // before lazy loading or forced detection will work.
            return entity;
        }
    }
}
