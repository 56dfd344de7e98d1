/*
 * Maps one row of the BusinessEventLine table to an Entity Framework Core entity whose scalar
 * setters validate input, raise change notifications and then ask an attached change-detection
 * service to rescan. Three injected services (a lazy loader, a load invoker and a change-detection
 * hook) are supplied by a constructor or by SetServices and removed by ClearServices, and every
 * use of them is skipped while they are null. Navigation properties load through those services on
 * read and copy the related entity's RealId into the matching foreign-key field on write.
 * Construction sets defaults and calls the overridable CreateTrackedTaxTransaction hook.
 * CreateFromDynamic fills backing fields straight from a dynamic source and skips all setter
 * logic.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    using Core;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.Lines;
    #endregion

    [Serializable]
    [Table("BusinessEventLine")]
    public class BusinessEventLine : BusinessObject, IBusinessEntity, ISAPIBusinessEventLine, IOrderedItem, ILoadable
    {

        #region Static fields

        [NonSerialized]
        public static IEnumerable<int> BusinessEventLine_TypeIds = new List<int>{1,2,3,4,5,6,7,8,9,10,11,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,31,32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47,48,49,50,51,52,53,54,55,56,57,58,59,60,61,62,63,64,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85};

        /// <summary>
        /// One instance is reused by every SendPropertyChanging call, so a change needs no new
        /// allocation, but handlers are never told which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #endregion


        #region Entity Fields

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }

            set
            {
                // The comparison means that assigning the current value raises no events and
                // triggers no change detection. Each setter below uses the same order: changing
                // event, store, changed event, then ForceDetectChanges.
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
        /// This field is also returned by RealId and Id, and ResetEntityId zeroes it without
        /// notifications.
        /// </summary>
        protected int _RecordID;

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }

            set
            {
                // Arrays are compared by reference here, so a different array holding the same
                // bytes still counts as a change and raises both events.
                if (this._ChangeCtr != value)
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private byte[] _ChangeCtr;

        [MappedAttribute]
        [Column("Type")]
        public int Type
        {
            get
            {
                return this._Type;
            }

            set
            {
                // The discriminator cannot be changed through the property: any different value
                // throws, and assigning the same value does nothing. The constructor sets it to 1,
                // and otherwise it is written only through the field, as CreateFromDynamic does.
                if (this._Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminatorValue, "Invalid Discriminator Value", value);
                }
            }
        }
        protected int _Type;

        [MappedAttribute]
        [Column("AccountId")]
        public int? AccountId
        {
            get
            {
                return this._AccountId;
            }

            set
            {
                if (this._AccountId != value)
                {
                    this.SendPropertyChanging();
                    this._AccountId = value;
                    this.SendPropertyChanged("AccountId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private int? _AccountId;

        [MappedAttribute]
        [Column("Amount")]
        public decimal? Amount
        {
            get
            {
                return this._Amount;
            }

            set
            {
                if (this._Amount != value)
                {
                    // A null value skips the check. The check only proves that the value fits SQL
                    // decimal(19,6), which leaves 13 digits before the point, so 9999999999999.5
                    // passes and 10000000000000 throws. The converted result is discarded, so the
                    // stored value is the one passed in.
                    if (value.HasValue)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            // This is thrown before SendPropertyChanging, so a rejected value
                            // leaves the field and the listeners untouched.
                            throw new HuxleyDataException(ExceptionCodes.NumericOverflow, ex);
                        }
                    }

                    this.SendPropertyChanging();
                    this._Amount = value;
                    this.SendPropertyChanged("Amount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private decimal? _Amount;

        [MappedAttribute]
        [Column("AmountForeign")]
        public decimal? AmountForeign
        {
            get
            {
                return this._AmountForeign;
            }

            set
            {
                if (this._AmountForeign != value)
                {
                    // This is the same decimal(19,6) fit check as in Amount, with the same
                    // wrapping of any conversion failure.
                    if (value.HasValue)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.NumericOverflow, ex);
                        }
                    }

                    this.SendPropertyChanging();
                    this._AmountForeign = value;
                    this.SendPropertyChanged("AmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private decimal? _AmountForeign;

        [MappedAttribute]
        [Column("JobId")]
        public int? JobId
        {
            get
            {
                return this._JobId;
            }

            set
            {
                if (this._JobId != value)
                {
                    this.SendPropertyChanging();
                    this._JobId = value;
                    this.SendPropertyChanged("JobId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private int? _JobId;


        /// <summary>
        /// The 1000-character limit is attribute metadata for validation and mapping; the setter
        /// itself stores a string of any length.
        /// </summary>
        [MappedAttribute]
        [StringLength(1000)]
        [Column("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }

            set
            {
                if (this._Description != value)
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private string _Description;

        [MappedAttribute]
        [Column("TaxTransactionId")]
        public int? TaxTransactionId
        {
            get
            {
                return this._TaxTransactionId;
            }

            set
            {
                if (this._TaxTransactionId != value)
                {
                    this.SendPropertyChanging();
                    this._TaxTransactionId = value;
                    this.SendPropertyChanged("TaxTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private int? _TaxTransactionId;

        [MappedAttribute]
        [Column("Date", TypeName = "datetime")]
        public DateTime? Date
        {
            get
            {
                return this._Date;
            }

            set
            {
                if (this._Date != value)
                {
                    if (value.HasValue)
                    {
                        // Values outside the SQL Server datetime range are rejected here with the
                        // NumericOverflow code before any event fires, rather than when the row is
                        // saved.
                        if (value.Value < SqlDateTime.MinValue.Value || value.Value > SqlDateTime.MaxValue.Value)
                        {
                            throw new HuxleyDataException(ExceptionCodes.NumericOverflow, "Invalid Date", value);
                        }
                    }

                    this.SendPropertyChanging();
                    this._Date = value;
                    this.SendPropertyChanged("Date");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        private DateTime? _Date;



        [MappedAttribute]
        [Column("LineNumber")]
        public int LineNumber
        {
            get
            {
                return this._LineNumber;
            }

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
        private int _LineNumber;

        #endregion


        #region Entity and Collection Fields

        /// <summary>
        /// Account and Job are excluded from serialization while _TaxTransaction is not, so a
        /// serialized line carries its tax transaction but only the ids of its account and job.
        /// </summary>
        [NonSerialized]
        private Account _Account;
        [NonSerialized]
        private Job _Job;
        private TaxTransaction _TaxTransaction;
        #endregion


        #region Navigation properties

        [MappedAttribute]
        private Account Account
        {
            get
            {
                // A read first loads the reference through the lazy loader if one is attached,
                // then hands the field, possibly still null, to the load invoker. With neither
                // service attached, the getter just returns the field.
                this._LazyLoader?.Load(this, "Account");
                this._LoadInvoker?.Invoke(this._Account);

                return this._Account;
            }

            set
            {
                if (this._Account != value)
                {
                    this.SendPropertyChanging();
                    this._Account = value;
                    this.SendPropertyChanged("Account");

                    // The foreign key is written to the field directly, so AccountId raises no
                    // events of its own and only the "Account" change is announced. Assigning null
                    // clears the key.
                    if (value != null)
                    {
                        this._AccountId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._AccountId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private Job Job
        {
            get
            {
                this._LazyLoader?.Load(this, "Job");
                this._LoadInvoker?.Invoke(this._Job);

                return this._Job;
            }

            set
            {
                if (this._Job != value)
                {
                    this.SendPropertyChanging();
                    this._Job = value;
                    this.SendPropertyChanged("Job");

                    if (value != null)
                    {
                        // This is the same key sync as for Account: JobId follows the assigned
                        // job's RealId, or becomes null when the job is cleared.
                        this._JobId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._JobId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        public TaxTransaction TaxTransaction
        {
            get
            {
                this._LazyLoader?.Load(this, "TaxTransaction");
                this._LoadInvoker?.Invoke(this._TaxTransaction);

                return this._TaxTransaction;
            }

            set
            {
                if (this._TaxTransaction != value)
                {
                    this.SendPropertyChanging();
                    this._TaxTransaction = value;
                    this.SendPropertyChanged("TaxTransaction");

                    if (value != null)
                    {
                        // This keeps TaxTransactionId in step with the assigned transaction.
                        // Setting TaxTransactionId alone does not touch _TaxTransaction.
                        this._TaxTransactionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._TaxTransactionId = default(int?);
                    }

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion


        #region Change tracking

        /// <summary>
        /// Handlers are excluded from serialization, so a deserialized copy has no subscribers,
        /// including the OnPropertyChangedEvent handler added in OnCreated, unless something adds
        /// them again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        int IEntityServices.RealId => this._RecordID;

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

        void IEntityServices.SetServices(
                        Func<ILazyLoader> lazyLoader,
                        Func<ILoadInvoker> loadInvoker,
                        Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each service is filled only while its slot is still null, so services given to the
            // two-argument constructor win and a factory is called only for an empty slot. For
            // example, with a lazy loader and load invoker from the constructor, only the
            // forceDetectChanges factory runs.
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

        void IEntityServices.ClearServices()
        {
            // After this call, navigation getters return the fields as they are and setters no
            // longer trigger change detection.
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // This does nothing for entities built without services, such as those from the
            // parameterless constructor, until SetServices attaches one.
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }

        protected void ForceDetectChanges()
        {
            ((IEntityServices)this).ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // The key field is written directly, so no events are raised and change detection is
            // skipped.
            this._RecordID = 0;
        }
        #endregion

        #region Lazy Loading

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        #endregion
        #region Constructors

        public BusinessEventLine()
            : base()
        {
            this._Account = null;
            this._Job = null;
            this._TaxTransaction = null;
            // Type is set through the field because the Type setter rejects any value other than
            // the current one.
            this._Type = 1;

            // OnCreated runs inside the constructor, so a derived class's
            // CreateTrackedTaxTransaction override executes before that class's own constructor
            // body.
            this.OnCreated();
        }

        public BusinessEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // this() has already run OnCreated with no services attached. The change-detection
            // service stays null here and is only supplied later by SetServices.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        protected BusinessEventLine(BusinessEventLine other)
            : this()
        {
            // Copying happens after the defaults from this(), so whatever CopyEntity copies
            // replaces those defaults.
            this.CopyEntity(other);
        }
        #endregion

        #region OnLoaded

        /// <summary>
        /// Reading the property runs its getter, which loads the tax transaction through the
        /// attached services; the discard keeps only that side effect.
        /// </summary>
        public virtual void OnLoaded() => _ = this.TaxTransaction;
        #endregion
        #region Private Methods

        private void OnCreated()
        {
            this.PropertyChanged += this.OnPropertyChangedEvent;
            // Amount is written through the field, so a new line starts with Amount 0 instead of
            // null and raises no events.
            this._Amount = default(decimal);

            this.CreateTrackedTaxTransaction();
        }

        #endregion


        #region ISAPIBusinessEventLineTemplate Members

        public void Copy<T>(ISAPIBusinessEventLineTemplate other) where T : IDomainObject
        {
            this.CopyInterface<T>(other);
        }

        protected virtual void Copy(BusinessEventLine other)
        {
            this.CopyEntity(other);
        }
        #endregion

        #region Dynamic Object Conversion

        protected static void CreateFromDynamic(
                BusinessEventLine newSaleEventLineBase,
                dynamic businessEventLine,
                TaxTransaction taxTransaction)
        {
            // Every value goes straight to a backing field, with no range checks, no events and no
            // change detection. Type takes the source's discriminator even though the setter would
            // refuse it. Members are resolved at run time, so a source that lacks a member or
            // holds an incompatible type fails only when this runs.
            newSaleEventLineBase._ChangeCtr = businessEventLine.ChangeCtr;
            newSaleEventLineBase._Type = businessEventLine.Type;
            newSaleEventLineBase._AccountId = businessEventLine.AccountId;
            newSaleEventLineBase._Amount = businessEventLine.Amount;
            newSaleEventLineBase._AmountForeign = businessEventLine.AmountForeign;
            newSaleEventLineBase._JobId = businessEventLine.JobId;
            newSaleEventLineBase._Description = businessEventLine.Description;
            newSaleEventLineBase._TaxTransactionId = businessEventLine.TaxTransactionId;
            newSaleEventLineBase._Date = businessEventLine.Date;
            newSaleEventLineBase._LineNumber = businessEventLine.LineNumber;
            newSaleEventLineBase._RecordID = businessEventLine.RecordID;

            // A null argument leaves the field as the new instance already had it, for example
            // whatever CreateTrackedTaxTransaction set during construction.
            if (taxTransaction != null)
            {
                newSaleEventLineBase._TaxTransaction = taxTransaction;
            }
        }

        #endregion

        #region IBusinessObject Members

        /// <summary>
        /// This returns the same key as RealId, read through the RecordID property.
        /// </summary>
        public override Int32 Id => this.RecordID;

        #endregion

        /// <summary>
        /// This empty hook is called once from OnCreated during construction. Overrides run before
        /// the derived constructor body, so they must not rely on state that body sets.
        /// </summary>
        protected virtual void CreateTrackedTaxTransaction()
        {
        }
    }
}
