/*
 * Holds one amount row of a payment summary as an Entity Framework Core entity, linking an
 * EmployeePaymentSummary parent with a ReportablePaymentSummaryField definition. Every mapped
 * setter follows the same sequence: return if the value is unchanged, raise PropertyChanging,
 * store the field, raise PropertyChanged with the property name, then request change detection
 * through the injected service. Navigation getters load lazily through services that arrive either
 * through the constructor or through IEntityServices.SetServices, and navigation setters keep the
 * matching foreign-key ID in step. The Type discriminator is fixed at construction and cannot be
 * changed afterwards. Clone throws here and is virtual, so cloning needs an override.
 */
using System;
using VALNEVIK.Huxley.API;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable()]
    [Table("ReportableEmployeePaymentSummaryField")]
    public class ReportableEmployeePaymentSummaryField : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIReportableEmployeePaymentSummaryField
    {
        #region Fields

        /// <summary>
        /// Primary key. RealId exposes it so that related entities can copy it into their foreign
        /// keys, and ResetEntityId zeroes it without raising events.
        /// </summary>
        protected int _RecordID;
        private byte[] _ChangeCtr;
        protected int _Type;
        private int _EmployeePaymentSummaryId;
        private decimal _GeneratedAmount;
        private decimal _Amount;
        private int _LineNumber;
        private int _ReportablePaymentSummaryFieldId;
        private ReportablePaymentSummaryField _ReportablePaymentSummaryField;
        private EmployeePaymentSummary _EmployeePaymentSummary;

        /// <summary>
        /// Lists the discriminator values 1 through 6 that the Type column may hold. This class
        /// sets 6 in its constructor, and every instance shares this one list.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> ReportableEmployeePaymentSummaryField_TypeIds = new List<int>() { 1, 2, 3, 4, 5, 6 };

        #endregion

        #region Events

        /// <summary>
        /// Subscribers are not serialized with the entity. A deserialized instance starts with no
        /// handlers, including the one OnCreated adds, because formatter deserialization does not
        /// run constructors.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// One shared args instance with an empty property name is reused for every
        /// PropertyChanging. Listeners learn that something is about to change but not which
        /// property, while the matching PropertyChanged does carry the name.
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

        /// <summary>
        /// Subscribes OnPropertyChangedEvent to this entity's own PropertyChanged, so every named
        /// change notification reaches it. Only the parameterless constructor calls this, and the
        /// other constructors chain to that one, so each instance subscribes once.
        /// </summary>
        private void OnCreated() => this.PropertyChanged += this.OnPropertyChangedEvent;

        public ReportableEmployeePaymentSummaryField()
        {
            this._ReportablePaymentSummaryField = default(ReportablePaymentSummaryField);
            this._EmployeePaymentSummary = default(EmployeePaymentSummary);
            // Fixes the discriminator for this class at 6. After construction the Type setter
            // accepts only its current value, so the value has to be set here through the field.
            this._Type = 6;
            this.OnCreated();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the discriminator and the OnCreated
        /// subscription are in place before the lazy loader and load invoker are stored.
        /// SetServices will not overwrite services set here.
        /// </summary>
        public ReportableEmployeePaymentSummaryField(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
                // Arrays are compared by reference, so assigning a new array with the same bytes
                // still counts as a change and raises both events and change detection.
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
                // Any value other than the current one throws, so the discriminator is effectively
                // read-only. Writing back the current value, 6 for an instance built here, passes
                // with no events.
                if (this._Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", new object[] { value });
                }
            }
        }

        [MappedAttribute]
        [Column("EmployeePaymentSummaryId")]
        public int EmployeePaymentSummaryId
        {
            get => this._EmployeePaymentSummaryId;
            set
            {
                if (this._EmployeePaymentSummaryId != value)
                {
                    this.SendPropertyChanging();
                    this._EmployeePaymentSummaryId = value;
                    this.SendPropertyChanged("EmployeePaymentSummaryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("GeneratedAmount")]
        public decimal GeneratedAmount
        {
            get => this._GeneratedAmount;
            set
            {
                if (this._GeneratedAmount != value)
                {
                    try
                    {
                        // A range check only, against precision 19 and scale 6, which leaves at
                        // most 13 digits before the decimal point. 1234567890123.5 passes, while
                        // 12345678901234 makes SqlDecimal throw. The converted result is discarded
                        // and the field keeps the value exactly as passed.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        // The failure is rethrown as a precision-overflow data exception carrying
                        // the original. This happens before any event fires, so the previous
                        // amount stays in place.
                        throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOverflow, ex);
                    }
                    this.SendPropertyChanging();
                    this._GeneratedAmount = value;
                    this.SendPropertyChanged("GeneratedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Amount")]
        public decimal Amount
        {
            get => this._Amount;
            set
            {
                if (this._Amount != value)
                {
                    try
                    {
                        // Same range check as GeneratedAmount. The two amounts are stored
                        // independently, so setting Amount leaves GeneratedAmount as it was.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionOverflow, ex);
                    }
                    this.SendPropertyChanging();
                    this._Amount = value;
                    this.SendPropertyChanged("Amount");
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

        [MappedAttribute]
        [Column("ReportablePaymentSummaryFieldId")]
        public int ReportablePaymentSummaryFieldId
        {
            get => this._ReportablePaymentSummaryFieldId;
            set
            {
                if (this._ReportablePaymentSummaryFieldId != value)
                {
                    this.SendPropertyChanging();
                    this._ReportablePaymentSummaryFieldId = value;
                    this.SendPropertyChanged("ReportablePaymentSummaryFieldId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region Parent Property

        [MappedAttribute]
        public ReportablePaymentSummaryField ReportablePaymentSummaryField
        {
            get
            {
                // Asks the lazy loader to load this navigation and then hands the current field to
                // the load invoker. With neither service set, as after ClearServices or
                // deserialization, the getter returns whatever the field holds, possibly null.
                this._LazyLoader?.Load(this, "ReportablePaymentSummaryField");
                this._LoadInvoker?.Invoke(_ReportablePaymentSummaryField);
                return this._ReportablePaymentSummaryField;
            }
            set
            {
                //we avoid running this again if everything is in sync
                if (!ReferenceEquals(_ReportablePaymentSummaryField, value))
                {
                    this.SendPropertyChanging();
                    this._ReportablePaymentSummaryField = value;
                    this.SendPropertyChanged("ReportablePaymentSummaryField");
                    // The foreign key is copied from the new definition's RealId, which is its
                    // RecordID, or reset to 0 for null. It is written after PropertyChanged has
                    // fired and raises no events of its own, and no collection on the definition
                    // is touched.
                    this._ReportablePaymentSummaryFieldId = (value == null) ? default(int) : ((IEntityServices)value).RealId;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public EmployeePaymentSummary EmployeePaymentSummary
        {
            get
            {
                this._LazyLoader?.Load(this, "EmployeePaymentSummary");
                this._LoadInvoker?.Invoke(_EmployeePaymentSummary);
                return this._EmployeePaymentSummary;
            }
            set
            {
                EmployeePaymentSummary previousValue = this._EmployeePaymentSummary;
                //we avoid running this again if everything is in sync
                if (!ReferenceEquals(previousValue, value))
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before this entity is removed from the old parent's
                        // collection, and set to value before it is added to the new one. If
                        // either collection calls back into this setter, the ReferenceEquals check
                        // finds the link already in sync and returns instead of recursing.
                        this._EmployeePaymentSummary = null;
                        previousValue.ReportableEmployeePaymentSummaryField.Remove(this);
                    }
                    this._EmployeePaymentSummary = value;
                    if (value != null)
                    {
                        value.ReportableEmployeePaymentSummaryField.Add(this);
                        // Copies the parent's current RecordID. A newly constructed parent still
                        // holds 0, so the foreign key is 0 until it is set again.
                        this._EmployeePaymentSummaryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._EmployeePaymentSummaryId = default(int);
                    }
                    this.SendPropertyChanged("EmployeePaymentSummary");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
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
        /// right side lazily. A second call with different factories keeps the first services, so
        /// ClearServices must run before they can be replaced.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            //we never want to reset the services once they have been set
            this._LazyLoader = this._LazyLoader ?? lazyLoader();
            this._LoadInvoker = this._LoadInvoker ?? loadInvoker();
            this._ForceDetectChanges = this._ForceDetectChanges ?? forceDetectChanges();
        }

        /// <summary>
        /// After this runs, navigation getters stop loading and setters skip change detection,
        /// until SetServices installs new services.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change-detection service is set. Entities used outside a context
        /// therefore still raise their property events but request no rescan.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Zeroes the key field directly and bypasses the RecordID setter, so no events fire and no
        /// change detection runs. Foreign keys that copied the old key earlier keep the old value.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            this._RecordID = 0;
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Constructor for Cloning purposes
        /// </summary>
        /// <param name="source"></param>     
        protected ReportableEmployeePaymentSummaryField(ReportableEmployeePaymentSummaryField source)
            : this()
        {
            // Runs after the parameterless constructor, so the copy starts from an instance that
            // already has its discriminator and OnCreated subscription.
            Copy(source);
        }

        /// <summary>
        /// Copies the specified item.
        /// </summary>
        /// <param name="other">The item.</param>     
        protected void Copy(ReportableEmployeePaymentSummaryField other)
        {
            CopyEntity(other);
        }

        /// <summary>
        /// Being virtual and always throwing here, cloning works only through a type that overrides
        /// it. Such an override can use the protected copy constructor.
        /// </summary>
        public virtual ISAPIReportableEmployeePaymentSummaryField Clone()
        {
            throw new NotSupportedException("Don't try to clone the base class for Employee Payment Summary Fields.");
        }

        #endregion

        #region IReportableEmployeePaymentSummaryField

        /// <summary>
        /// Maps the base Id onto RecordID, so after ResetEntityId this also reads 0.
        /// </summary>
        public override int Id => RecordID;

        #endregion
    }
}
