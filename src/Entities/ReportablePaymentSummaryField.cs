/*
 * Holds a named payment-summary field definition as an Entity Framework Core entity, owned by an
 * ElectronicReportingSpecificationDataTemplate parent and owning a set of
 * ReportablePaymentSummaryFieldPayrollCategoryMap children. Mapped setters return if the value is
 * unchanged, raise PropertyChanging and PropertyChanged around the store, and then request change
 * detection through the injected service. The parent setter updates both the parent's collection
 * and the foreign key. The child set is created with attach and detach callbacks that point each
 * map back at this entity or clear its link. Navigation getters load lazily only once services are
 * supplied through the constructor or SetServices, and the Type discriminator is fixed at
 * construction.
 */
using VALNEVIK.Huxley.API;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [Table("ReportablePaymentSummaryField")]
    public class ReportablePaymentSummaryField : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIReportablePaymentSummaryField
    {
        #region Fields

        /// <summary>
        /// Primary key. RealId exposes it so that parents and children can copy it into their
        /// foreign keys, and ResetEntityId zeroes it without raising events.
        /// </summary>
        protected int _RecordID;
        private byte[] _ChangeCtr;
        protected int _Type;
        private int _ElectronicReportingSpecificationDataTemplateId;
        private string _Name;
        private string _GeneratedDescription;
        private int _LineNumber;
        private ElectronicReportingSpecificationDataTemplate _ElectronicReportingSpecificationDataTemplate;
        /// <summary>
        /// Created in the constructor as a NotifyingHashSet wired to the attach and detach methods
        /// below. It is replaced only through the collection setter.
        /// </summary>
        private ICollection<ReportablePaymentSummaryFieldPayrollCategoryMap> _ReportablePaymentSummaryFieldPayrollCategoryMap;

        /// <summary>
        /// Lists the discriminator values 1 through 6 that the Type column may hold. This class
        /// sets 6 in its constructor, and every instance shares this one list.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> ReportablePaymentSummaryField_TypeIds = new List<int>() { 1, 2, 3, 4, 5, 6 };

        #endregion

        #region Events

        /// <summary>
        /// Subscribers are not serialized with the entity. A deserialized instance starts with no
        /// handlers because formatter deserialization does not run constructors.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging, so listeners cannot tell which property is about to change.
        /// PropertyChanged does carry the name.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Constructors

        public ReportablePaymentSummaryField()
        {
            this._ElectronicReportingSpecificationDataTemplate = default(ElectronicReportingSpecificationDataTemplate);
            // The set receives this entity plus the attach and detach callbacks, which reassign or
            // clear each map's parent navigation. Assigning a different collection through the
            // setter replaces this instance along with its callbacks.
            this._ReportablePaymentSummaryFieldPayrollCategoryMap = new NotifyingHashSet<ReportablePaymentSummaryFieldPayrollCategoryMap>(this, this.attach_ReportablePaymentSummaryFieldPayrollCategoryMap, this.detach_ReportablePaymentSummaryFieldPayrollCategoryMap);
            // Fixes the discriminator at 6. The Type setter accepts only the current value
            // afterwards, so the value has to be set here through the field.
            this._Type = 6;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the child set and the discriminator exist
        /// before the lazy loader and load invoker are stored. SetServices will not overwrite
        /// services set here.
        /// </summary>
        public ReportablePaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion

        #region Mapped Properties

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get => this._RecordID;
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
        /// A standard field to describe a record's version.
        /// </summary>
        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get => this._ChangeCtr;
            set
            {
                // Arrays are compared by reference, so a new array with identical bytes still
                // counts as a change and raises both events.
                if (this._ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Type")]
        public int Type
        {
            get => this._Type;
            set
            {
                // Any value other than the current one throws, so only writing back 6 on an
                // instance built here passes, and it does so without events.
                if (this._Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", new object[] { value });
                }
            }
        }

        [MappedAttribute]
        [Column("ElectronicReportingSpecificationDataTemplateId")]
        public int ElectronicReportingSpecificationDataTemplateId
        {
            get => this._ElectronicReportingSpecificationDataTemplateId;
            set
            {
                if (this._ElectronicReportingSpecificationDataTemplateId != value)
                {
                    this.SendPropertyChanging();
                    this._ElectronicReportingSpecificationDataTemplateId = value;
                    this.SendPropertyChanged("ElectronicReportingSpecificationDataTemplateId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("Name")]
        public string Name
        {
            get => this._Name;
            set
            {
                // String inequality compares contents, so assigning an equal string is a no-op.
                // The setter does not enforce the StringLength(255) attribute itself.
                if (this._Name != value)
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("GeneratedDescription")]
        public string GeneratedDescription
        {
            get => this._GeneratedDescription;
            set
            {
                // Stored as given, with the same content comparison and no length check in the
                // setter.
                if (this._GeneratedDescription != value)
                {
                    this.SendPropertyChanging();
                    this._GeneratedDescription = value;
                    this.SendPropertyChanged("GeneratedDescription");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("LineNumber")]
        public int LineNumber
        {
            get => this._LineNumber;
            set
            {
                if (this._LineNumber != value)
                {
                    this.SendPropertyChanging();
                    this._LineNumber = value;
                    this.SendPropertyChanged("LineNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region Parent Property

        [MappedAttribute]
        public ElectronicReportingSpecificationDataTemplate ElectronicReportingSpecificationDataTemplate
        {
            get
            {
                // Asks the lazy loader to load this navigation and then hands the current field to
                // the load invoker. With neither service set, the getter returns the field as it
                // stands, possibly null.
                this._LazyLoader?.Load(this, "ElectronicReportingSpecificationDataTemplate");
                this._LoadInvoker?.Invoke(_ElectronicReportingSpecificationDataTemplate);
                return this._ElectronicReportingSpecificationDataTemplate;
            }
            set
            {
                ElectronicReportingSpecificationDataTemplate previousValue = this._ElectronicReportingSpecificationDataTemplate;
                //we avoid running this again if everything is in sync
                if (!ReferenceEquals(previousValue, value))
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before this entity is removed from the old
                        // template's collection, and set to value before it is added to the new
                        // one. If either collection calls back into this setter, the
                        // ReferenceEquals check sees the link in sync and returns rather than
                        // recursing.
                        this._ElectronicReportingSpecificationDataTemplate = null;
                        previousValue.ReportablePaymentSummaryField.Remove(this);
                    }
                    this._ElectronicReportingSpecificationDataTemplate = value;
                    if (value != null)
                    {
                        value.ReportablePaymentSummaryField.Add(this);
                        // Copies the template's current RecordID. A newly constructed template
                        // still holds 0, so the foreign key stays 0 until set again.
                        this._ElectronicReportingSpecificationDataTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ElectronicReportingSpecificationDataTemplateId = default(int);
                    }
                    this.SendPropertyChanged("ElectronicReportingSpecificationDataTemplate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region Child Navigations Properties

        [MappedAttribute]
        public ICollection<ReportablePaymentSummaryFieldPayrollCategoryMap> ReportablePaymentSummaryFieldPayrollCategoryMap
        {
            get
            {
                // Loads the child maps lazily, then passes the set to the generic collection
                // overload of the load invoker before returning it.
                this._LazyLoader?.Load(this, "ReportablePaymentSummaryFieldPayrollCategoryMap");
                this._LoadInvoker?.Invoke<ReportablePaymentSummaryFieldPayrollCategoryMap>(_ReportablePaymentSummaryFieldPayrollCategoryMap);
                return this._ReportablePaymentSummaryFieldPayrollCategoryMap;
            }
            set
            {
                // Stores the new collection as is. Only a NotifyingHashSet has this entity's
                // services injected, and no property events fire here, although change detection
                // still runs. Any other collection type gets no attach or detach callbacks from
                // this class.
                this._ReportablePaymentSummaryFieldPayrollCategoryMap = value;
                (value as NotifyingHashSet<ReportablePaymentSummaryFieldPayrollCategoryMap>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
        #endregion

        #region Child Navigation Adds

        /// <summary>
        /// Passed to the child set as its attach callback. It raises PropertyChanging on this
        /// parent, then sets the map's parent navigation to this entity, and no PropertyChanged
        /// follows on this side.
        /// </summary>
        private void attach_ReportablePaymentSummaryFieldPayrollCategoryMap(ReportablePaymentSummaryFieldPayrollCategoryMap entity)
        {
            this.SendPropertyChanging();
            entity.ReportablePaymentSummaryField = this;
        }

        /// <summary>
        /// Passed to the child set as its detach callback. It raises PropertyChanging on this
        /// parent, then sets the map's parent navigation to null.
        /// </summary>
        private void detach_ReportablePaymentSummaryFieldPayrollCategoryMap(ReportablePaymentSummaryFieldPayrollCategoryMap entity)
        {
            this.SendPropertyChanging();
            entity.ReportablePaymentSummaryField = null;
        }
        #endregion

        #region IEntityServices

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        int IEntityServices.RealId
        {
            get => _RecordID;
        }

        /// <summary>
        /// Each factory is invoked only when its service is still null, because ?? evaluates its
        /// right side lazily. A later call keeps the first services unless ClearServices has run in
        /// between.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            //we never want to reset the services once they have been set
            this._LazyLoader = this._LazyLoader ?? lazyLoader();
            this._LoadInvoker = this._LoadInvoker ?? loadInvoker();
            this._ForceDetectChanges = this._ForceDetectChanges ?? forceDetectChanges();
        }

        /// <summary>
        /// After this runs, getters stop loading and setters skip change detection, until
        /// SetServices installs new services.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change-detection service is set, so entities outside a context
        /// still raise events but request no rescan.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Writes the key field directly, bypassing the RecordID setter, so no events fire and no
        /// change detection runs. Maps and other entities that copied the old key keep it.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        #endregion

        #region IReportablePaymentSummaryField

        /// <summary>
        /// Maps the base Id onto RecordID, so after ResetEntityId this also reads 0.
        /// </summary>
        public override int Id => this.RecordID;

        #endregion

        #region ICloneable

        /// <summary>
        /// Constructor for Cloning purposes
        /// </summary>
        /// <param name="source"></param>     
        protected ReportablePaymentSummaryField(ReportablePaymentSummaryField source)
            : this()
        {
            // Runs after the parameterless constructor, so the fresh child set and the
            // discriminator exist before CopyEntity is called.
            Copy(source);
        }

        /// <summary>
        /// Copies the specified item.
        /// </summary>
        /// <param name="other">The item.</param>     
        protected void Copy(ReportablePaymentSummaryField other)
        {
            CopyEntity(other);
        }

        /// <summary>
        /// Being virtual and always throwing here, cloning works only through a type that overrides
        /// it and can use the protected copy constructor.
        /// </summary>
        public virtual ISAPIReportablePaymentSummaryField Clone()
        {
            throw new NotSupportedException("Don't try to clone the base class for Payment Summary Fields.");
        }

        #endregion
    }
}
