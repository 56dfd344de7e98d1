/*
 * Persists one allocation row that links a payment template to a banking-details record, with an
 * amount, a type code and an index. Each persisted setter skips equal values and validates where
 * it needs to. It then raises PropertyChanging, writes the field, raises PropertyChanged and asks
 * the injected change-detection service to rescan. The two navigation properties lazy-load through
 * EF Core's ILazyLoader and keep the matching foreign-key field and the other side's
 * EmployeePaymentTemplateAllocation collection in step. Services arrive through the constructor or
 * SetServices and are dropped by ClearServices, and Clone builds a copy through a protected copy
 * constructor.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlTypes;
    using Microsoft.EntityFrameworkCore;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.Utilities.Context;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;

    #region 'EmployeePaymentTemplateAllocation' Entity

    /// <summary>
    /// Defines the EmployeePaymentTemplateAllocation entity.
    /// </summary>
    [Serializable]
    [Table("EmployeePaymentTemplateAllocation")]
    public class EmployeePaymentTemplateAllocation : BusinessObject, IBusinessEntity, ISAPIEmployeePaymentTemplateAllocation
    {
        #region Private static fields

        /// <summary>
        /// One args instance shared by every SendPropertyChanging call; it names no particular
        /// property, so PropertyChanging handlers cannot tell which member is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #endregion

        #region Private fields

        /// <summary>
        /// Holds the backing data field <see cref="RecordID" />.
        /// </summary>
        private System.Int32 _RecordID;

        /// <summary>
        /// Holds the backing data field <see cref="ChangeCtr" />.
        /// </summary>
        private byte[] _ChangeCtr;

        /// <summary>
        /// Holds the backing data field <see cref="EmployeePaymentTemplateId" />.
        /// </summary>
        private System.Int32 _EmployeePaymentTemplateId;

        /// <summary>
        /// Holds the backing data field <see cref="AllocationType" />.
        /// </summary>
        private System.Int32 _AllocationType;

        /// <summary>
        /// Holds the backing data field <see cref="AllocationAmount" />.
        /// </summary>
        private System.Decimal _AllocationAmount;

        /// <summary>
        /// Holds the backing data field <see cref="BankingDetailsId" />.
        /// </summary>
        private System.Int32 _BankingDetailsId;

        /// <summary>
        /// Holds the backing data field <see cref="AllocationIndex" />.
        /// </summary>
        private System.Int32 _AllocationIndex;
        /// <summary>
        /// Backing fields of the navigation properties. Their setters also rewrite
        /// _BankingDetailsId and _EmployeePaymentTemplateId, but writing an id property directly
        /// leaves these objects as they are.
        /// </summary>
        private BankingDetails _BankingDetails;
        private EmployeePaymentTemplate _EmployeePaymentTemplate;
        /// <summary>
        /// The services are excluded from serialization, so a deserialized instance has none until
        /// SetServices runs. Until then the navigation getters return only the backing field and
        /// ForceDetectChanges does nothing.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader  _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// Only SetServices fills this field; neither public constructor sets it.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        #region Private methods

        /// <summary>
        /// Hooks this instance's own PropertyChanged event to OnPropertyChangedEvent. Every
        /// constructor reaches this through this(), so the handler is attached once per instance.
        /// </summary>
        private void OnCreated()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChangedEvent);
        }

        #endregion

        /// <summary>
        /// Leaves both navigations empty; the id, type, amount and index fields keep their zero
        /// defaults until set.
        /// </summary>
        public EmployeePaymentTemplateAllocation()
        {
            _BankingDetails = null;
            _EmployeePaymentTemplate = null;
            this.OnCreated();
        }


        /// <summary>
        /// Takes EF Core's lazy loader and the load invoker, after this() has already run
        /// OnCreated; _ForceDetectChanges stays null here, so setters skip change detection until
        /// SetServices supplies it.
        /// </summary>
        public EmployeePaymentTemplateAllocation(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker ) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;        
        }


        #region Persisted properties


        /// <summary>
        /// Primary key. Setting it raises change events like any other column, whereas
        /// ResetEntityId writes the field straight to zero without events.
        /// </summary>
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public System.Int32 RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                if (this._RecordID != value)

                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Concurrency token. The != test compares array references, so a new array holding the
        /// same bytes still counts as a change and raises events.
        /// </summary>
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Timestamp]//Needed to activate concurrency exception catching for MSSQL
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                if (this._ChangeCtr != value)

                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Foreign key to the template. Writing it here does not touch the EmployeePaymentTemplate
        /// navigation or that template's collection.
        /// </summary>
        [MappedAttribute]
        [Column("EmployeePaymentTemplateId")]
        public System.Int32 EmployeePaymentTemplateId
        {
            get
            {
                return this._EmployeePaymentTemplateId;
            }
            set
            {
                if (this._EmployeePaymentTemplateId != value)

                {
                    this.SendPropertyChanging();
                    this._EmployeePaymentTemplateId = value;
                    this.SendPropertyChanged("EmployeePaymentTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Stored as a plain int; the explicit IEmployeePaymentTemplateAllocation.AllocationType
        /// converts it to and from the AllocationType enum.
        /// </summary>
        [MappedAttribute]
        [Column("AllocationType")]
        public System.Int32 AllocationType
        {
            get
            {
                return this._AllocationType;
            }
            set
            {
                if (this._AllocationType != value)

                {
                    this.SendPropertyChanging();
                    this._AllocationType = value;
                    this.SendPropertyChanged("AllocationType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [Column("AllocationAmount")]
        public System.Decimal AllocationAmount
        {
            get
            {
                return this._AllocationAmount;
            }
            set
            {
                if (this._AllocationAmount != value)
                {
                    // Checks that the value fits a SQL decimal of precision 19 and scale 6 before
                    // anything changes, and discards the converted result. The integer part may
                    // hold at most 13 digits (19 minus 6): 9999999999999 passes, while
                    // 10000000000000 needs precision 20 and fails. On failure the library
                    // exception is wrapped in a HuxleyDataException, and the field and events stay
                    // untouched.
                    try
                    {
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ErrDBDataType_DecimalException, ex);
                    }
                    this.SendPropertyChanging();
                    this._AllocationAmount = value;
                    this.SendPropertyChanged("AllocationAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        /// <summary>
        /// Foreign key to the banking-details record; like EmployeePaymentTemplateId, a direct
        /// write leaves the navigation object as it is.
        /// </summary>
        [MappedAttribute]
        [Column("BankingDetailsId")]
        public System.Int32 BankingDetailsId
        {
            get
            {
                return this._BankingDetailsId;
            }
            set
            {
                if (this._BankingDetailsId != value)

                {
                    this.SendPropertyChanging();
                    this._BankingDetailsId = value;
                    this.SendPropertyChanged("BankingDetailsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [Column("AllocationIndex")]
        public System.Int32 AllocationIndex
        {
            get
            {
                return this._AllocationIndex;
            }
            set
            {
                if (this._AllocationIndex != value)

                {
                    this.SendPropertyChanging();
                    this._AllocationIndex = value;
                    this.SendPropertyChanged("AllocationIndex");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion



        #region Navigator properties

        [MappedAttribute]
        public BankingDetails BankingDetails
        {
            get
            {
                // Every read asks the lazy loader to load the navigation and then passes the
                // current field value to the load invoker. When no services are set, the getter
                // just returns the field.
                if (_LazyLoader != null) _LazyLoader.Load(this, "BankingDetails");
                if (_LoadInvoker != null) _LoadInvoker.Invoke(this._BankingDetails);
                return this._BankingDetails;
            }
            set
            {
                var previousValue = this._BankingDetails;
                // Reference comparison, so assigning the object already held is a no-op and raises
                // no events.
                if (previousValue != value)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // Clearing the field before calling Remove means this allocation no longer
                        // points at the old record while it is taken out of that record's
                        // collection.
                        this._BankingDetails = null;
                        previousValue.EmployeePaymentTemplateAllocation.Remove(this);
                    }

                    this._BankingDetails = value;
                    if (value != null)
                    {
                        // Adds this allocation to the new record's collection and copies that
                        // record's RealId straight into _BankingDetailsId. Only a BankingDetails
                        // event is raised, not a BankingDetailsId one. Assigning null sets the id
                        // to 0 instead.
                        value.EmployeePaymentTemplateAllocation.Add(this);
                        this._BankingDetailsId = ((IEntityServices)value).RealId;
                    }
                    else
                        this._BankingDetailsId = 0;
                    this.SendPropertyChanged("BankingDetails");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }      
        [MappedAttribute]
        public EmployeePaymentTemplate EmployeePaymentTemplate
        {
            get
            {
                if (_LazyLoader != null) _LazyLoader.Load(this, "EmployeePaymentTemplate");
                if (_LoadInvoker != null) _LoadInvoker.Invoke(this._EmployeePaymentTemplate);
                return this._EmployeePaymentTemplate;
            }
            set
            {
                var previousValue = this._EmployeePaymentTemplate;
                // Uses the same detach-then-attach sequence as BankingDetails, applied to the
                // template's EmployeePaymentTemplateAllocation collection and to
                // _EmployeePaymentTemplateId.
                if (previousValue != value)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._EmployeePaymentTemplate = null;
                        previousValue.EmployeePaymentTemplateAllocation.Remove(this);
                    }

                    this._EmployeePaymentTemplate = value;
                    if (value != null)
                    {
                        value.EmployeePaymentTemplateAllocation.Add(this);
                        this._EmployeePaymentTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                        this._EmployeePaymentTemplateId = 0;
                    this.SendPropertyChanged("EmployeePaymentTemplate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        #endregion

        #region IEntity Members


        /// <summary>
        /// Returns the key field; other entities' navigation setters read this value when they copy
        /// a foreign key from an assigned object.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }

        #region INotifyPropertyChanging, INotifyPropertyChanged Members

        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called before each write with the shared args; it does nothing when there are no
        /// subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Creates a new args object per call that carries the property name; setters call it only
        /// after the field has been written.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #endregion

        #region IEntityServices Members
        
        /// <summary>
        /// Fills only the slots that are still null, so services passed to the constructor survive.
        /// Each factory is invoked only when its slot is empty, and a second call replaces nothing.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
            {
                this._LazyLoader = lazyLoader();
            }
            if (this._LoadInvoker == null)
            {
                this._LoadInvoker = loadInvoker();
            }
            if (this._ForceDetectChanges == null)
            {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }
        /// <summary>
        /// After this, getters stop lazy loading and setters stop forcing change detection until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }
        /// <summary>
        /// Every setter calls this after raising PropertyChanged; with no service present it does
        /// nothing.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
        /// <summary>
        /// Zeroes the key field directly, raising no change events and requesting no change
        /// detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;

        }

        #endregion

        #region IBusinessObject

        public override int Id
        {
            get { return this.RecordID; }
        }

        #endregion

        #region ISAPIEntity Members

        public ISAPIEmployeePaymentTemplateAllocation Clone()
        {
            return new EmployeePaymentTemplateAllocation(this);
        }

        /// <summary>
        /// Runs this() first, so the copy gets its own OnPropertyChangedEvent hook, and then runs
        /// CopyEntity(other).
        /// </summary>
        protected EmployeePaymentTemplateAllocation(EmployeePaymentTemplateAllocation other) : this()
        {
            CopyEntity(other);
            // The value-object banking details are cloned only when the source holds one.
            if (other._bankingDetailsVO != null)
                this._bankingDetailsVO = ((BankingDetailsVO)other._bankingDetailsVO).Clone();
            // Reading other.BankingDetails goes through its getter, so the source may lazy-load
            // here. The cloned record is then assigned through the setter, which adds the copy to
            // the clone's collection and sets _BankingDetailsId from it.
            if (other.BankingDetails != null)
            {
                this.BankingDetails = other.BankingDetails.Clone();
            }
        }

        #endregion

        #region IEmployeePaymentTemplateAllocation Members

        /// <summary>
        /// Value-object banking details, reached only through IEmployeePaymentTemplateAllocation
        /// and kept apart from the BankingDetails navigation, so the two can hold different data.
        /// The field starts as a new BankingDetailsVO rather than null.
        /// </summary>
        IBankingDetails _bankingDetailsVO = new BankingDetailsVO();
        /// <summary>
        /// Gets or sets the banking details.
        /// </summary>
        /// <value>The banking details.</value>
        IBankingDetails IEmployeePaymentTemplateAllocation.BankingDetails
        {
            get { return _bankingDetailsVO; }
            set { _bankingDetailsVO = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        AllocationType IEmployeePaymentTemplateAllocation.AllocationType 
        {
            // The cast is unchecked, so a stored number with no matching enum member comes back as
            // that raw value. The setter goes through the public property and so raises change
            // events.
            get { return (AllocationType)this.AllocationType; }
            set { this.AllocationType = (int)value; }
        }

        #endregion

    }

    #endregion
}
