/*
 * Models one line of a stock receipt event: a unit count of an item at a location, priced per unit
 * in home and optional foreign currency, and optionally tied to a purchase order item line. Scalar
 * setters check decimals against a decimal(19, 6) SQL shape, raise changing and changed
 * notifications, then force change detection. Navigation getters go through an injected lazy
 * loader and load invoker, and the setters keep the foreign key field and the related entity's
 * line collection in step. The second part adapts the entity to several line interfaces, mostly by
 * forwarding, adds null checks where an interface exposes non-nullable values, and derives a line
 * total once from unit amount times unit count. A tax transaction facet, created during
 * construction and rebound after copying or deserialization, joins the base class's insert,
 * update, attach and delete preparation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [System.Serializable]
    public partial class ReceiveItemEventLine : VALNEVIK.Huxley.BusinessLayer.Entities.BusinessEventLine, ISAPIReceiveItemEventLine, IFinancialInventoryEventLine, IInventoryAmountEventLine, IInventoryBasedEventLine, IFinanceLine, IDescriptionLine, IAmountsLine, ILine<ReceiveItemEvent>, ICloneable<ReceiveItemEventLine>
    {
        /// <summary>
        /// Backing fields for the mapped columns; the value fields change only through their
        /// property setters, while the four Id fields are also written directly by the navigation
        /// setters further down.
        /// </summary>
        private decimal? _UnitCount;
        private decimal? _UnitAmount;
        private string _UnitOfMeasure;
        private decimal? _UnitAmountForeign;
        private int? _ItemId;
        private int? _ParentBusinessEventId;
        private int? _LocationId;
        private int? _PurchaseOrderItemLineId;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;
        /// <summary>
        /// Navigation targets are left out of binary serialization, so after deserialization they
        /// are null until a getter fills them through the lazy loader, if one is set.
        /// </summary>
        [NonSerialized]
        private Location _Location;
        [NonSerialized]
        private Item _Item;
        [NonSerialized]
        private PurchaseOrderItemLine _PurchaseOrderItemLine;
        /// <summary>
        /// Type code for this line kind; the parameterless constructor writes the same value, 27,
        /// into the inherited _Type field.
        /// </summary>
        [NonSerialized]
        public static int ReceiveItemEventLine_TypeId = 27;
        /// <summary>
        /// Backing field for the ReceiveItemEvent property; it is serialized, unlike the other
        /// navigation fields, and is separate from the _parent field behind Parent.
        /// </summary>
        private ReceiveItemEvent _ReceiveItemEvent;

        /// <summary>
        /// Method called from constructors.
        /// </summary>
        private void OnCreated()
        {
            // Runs from the parameterless constructor, and through it from every other
            // constructor, before any lazy loader or load invoker is assigned.
            decimal zero = default(decimal);
            // UnitCount and UnitAmount go through their setters, so the change from null to zero
            // passes the precision check and raises notifications; the foreign values are left
            // null.
            this.UnitCount = new decimal?(zero);
            this.UnitAmount = new decimal?(zero);
            this.UnitAmountForeign = default(decimal?);
            this.Amount = new decimal?(zero);
            this.AmountForeign = default(decimal?);
            // Must run during construction because PrepareForInsert, PrepareForUpdate,
            // GetListForAttach and both change-list methods dereference the facet this creates.
            this.CreateTrackedTaxTransaction();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveItemEventLine" /> class.
        /// </summary>
        public ReceiveItemEventLine()
        {
            // Navigation fields start empty, and the type code set next matches
            // ReceiveItemEventLine_TypeId.
            this._ReceiveItemEvent = null;
            this._Location = null;
            this._Item = null;
            this._PurchaseOrderItemLine = null;
            this._Type = 27;
            // Defaults are applied after the fields above; the copy constructor depends on this to
            // get a fresh facet before Copy replaces it.
            this.OnCreated();
        }

        /// <summary>
        /// Constructor for materialization with loading hooks; the chained parameterless
        /// constructor applies the defaults first, so those setters run with no loader attached.
        /// </summary>
        public ReceiveItemEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitCount" /> property.
        /// </summary>
        [Mapped]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return this._UnitCount;
            }
            set
            {
                var oldValue = this._UnitCount;
                // Assigning the current value is a no-op: no check, no notifications and no change
                // detection.
                if (oldValue != value)
                {
                    // Null is stored without any check and clears the column value.
                    if (value != null)
                    {
                        try
                        {
                            // Only tests that the value fits a decimal(19, 6) column, which leaves
                            // 13 digits before the point, so a value such as 12345678901234 with
                            // 14 digits fails; the converted result is discarded and the original
                            // value is what gets stored.
                            SqlDecimal.ConvertToPrecScale(
                                new SqlDecimal(value.Value), 
                                19,
                                6);
                        }
                        catch (Exception e)
                        {
                            // Any failure of the check is rethrown as a data exception with the
                            // original as inner exception; since this happens before assignment,
                            // the field keeps its old value and no notification is sent.
                            throw new HuxleyDataException(
                                ExceptionCodes.CannotSaveBecauseOfInvalidData, 
                                e);
                        }
                    }
                    // Changing is raised before the field is written and Changed after it, then
                    // change detection is forced so the tracker sees the new value.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitAmount" /> property.
        /// </summary>
        [Mapped]
        [Column("UnitAmount")]
        public decimal? UnitAmount
        {
            get
            {
                return this._UnitAmount;
            }
            set
            {
                var oldValue = this._UnitAmount;
                if (oldValue != value)
                {
                    // Same rule as UnitCount: a value that does not fit decimal(19, 6) is rejected
                    // before anything changes.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(
                                new SqlDecimal(value.Value), 
                                19,
                                6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.CannotSaveBecauseOfInvalidData, 
                                e);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmount = value;
                    this.SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitOfMeasure" /> property.
        /// </summary>
        [Mapped]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
                // The StringLength(5) limit is only declared as an attribute; this setter does not
                // check it and stores a longer string as given.
                if (this._UnitOfMeasure != value)
                {
                    this.SendPropertyChanging();
                    this._UnitOfMeasure = value;
                    this.SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitAmountForeign" /> property.
        /// </summary>
        [Mapped]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get
            {
                return this._UnitAmountForeign;
            }
            set
            {
                var oldValue = this._UnitAmountForeign;
                if (oldValue != value)
                {
                    // Same decimal(19, 6) check as the home-currency unit amount; null skips it.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(
                                new SqlDecimal(value.Value), 
                                19,
                                6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.CannotSaveBecauseOfInvalidData, 
                                e);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmountForeign = value;
                    this.SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.ItemId" /> property.
        /// </summary>
        [Mapped]
        [Column("ItemId")]
        public int? ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                // Writing the Id alone leaves any reference already held in _Item as it was and
                // does not touch the Item's line collection.
                var oldValue = this._ItemId;
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    this._ItemId = value;
                    this.SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.ParentBusinessEventId" /> property.
        /// </summary>
        [Mapped]
        [Column("ParentBusinessEventId")]
        public int? ParentBusinessEventId
        {
            get
            {
                return this._ParentBusinessEventId;
            }
            set
            {
                // Changing the Id here leaves _ReceiveItemEvent and that event's line collection
                // untouched; the ReceiveItemEvent property is what moves a line between events.
                var oldValue = this._ParentBusinessEventId;
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    this._ParentBusinessEventId = value;
                    this.SendPropertyChanged("ParentBusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.LocationId" /> property.
        /// </summary>
        [Mapped]
        [Column("LocationId")]
        public int? LocationId
        {
            get
            {
                return this._LocationId;
            }
            set
            {
                var oldValue = this._LocationId;
                // Writing LocationId alone leaves any loaded Location reference as it was.
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    this._LocationId = value;
                    this.SendPropertyChanged("LocationId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.PurchaseOrderItemLineId" /> property.
        /// </summary>
        [Mapped]
        [Column("PurchaseOrderItemLineId")]
        public int? PurchaseOrderItemLineId
        {
            get
            {
                return this._PurchaseOrderItemLineId;
            }
            set
            {
                var oldValue = this._PurchaseOrderItemLineId;
                // Writing the Id alone does not move the line between purchase order item lines'
                // collections.
                if (oldValue != value)
                {
                    this.SendPropertyChanging();
                    this._PurchaseOrderItemLineId = value;
                    this.SendPropertyChanged("PurchaseOrderItemLineId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitAmountInclusive" /> property.
        /// </summary>
        [Mapped]
        [Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get
            {
                return this._UnitAmountInclusive;
            }
            set
            {
                var oldValue = this._UnitAmountInclusive;
                if (oldValue != value)
                {
                    // Same decimal(19, 6) check as the other amounts before the value is stored.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(
                                new SqlDecimal(value.Value), 
                                19,
                                6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.CannotSaveBecauseOfInvalidData, 
                                e);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmountInclusive = value;
                    this.SendPropertyChanged("UnitAmountInclusive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReceiveItemEventLine.UnitAmountInclusiveForeign" /> property.
        /// </summary>
        [Mapped]
        [Column("UnitAmountInclusiveForeign")]
        public decimal? UnitAmountInclusiveForeign
        {
            get
            {
                return this._UnitAmountInclusiveForeign;
            }
            set
            {
                var oldValue = this._UnitAmountInclusiveForeign;
                if (oldValue != value)
                {
                    // Same decimal(19, 6) check; a failure leaves the old foreign inclusive amount
                    // in place.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(
                                new SqlDecimal(value.Value), 
                                19,
                                6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.CannotSaveBecauseOfInvalidData, 
                                e);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmountInclusiveForeign = value;
                    this.SendPropertyChanged("UnitAmountInclusiveForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference to the receiveItemEvent.
        /// </summary>
        [Mapped]
        public ReceiveItemEvent ReceiveItemEvent
        {
            get
            {
                // Each read asks the lazy loader to load the navigation, then passes the current
                // field value to the load invoker; with neither set, the field is returned as is.
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "ReceiveItemEvent");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._ReceiveItemEvent);
                }
                return this._ReceiveItemEvent;
            }
            set
            {
                var oldValue = this._ReceiveItemEvent;
                // Compared by reference, so assigning a distinct instance that represents the same
                // event still counts as a change.
                if (ReferenceEquals(oldValue, value) == false)
                {
                    this.SendPropertyChanging();
                    if (oldValue != null)
                    {
                        // The field is cleared before the line is removed from the old event's
                        // collection, so the line is detached from both sides before it is
                        // attached to the new event.
                        this._ReceiveItemEvent = null;
                        oldValue.ReceiveItemEventLine.Remove(this);
                    }
                    this._ReceiveItemEvent = value;
                    if (value != null)
                    {
                        // Adding to the new event's collection and writing the foreign key field
                        // directly keeps both sides in step; the Id comes from RealId and no
                        // separate ParentBusinessEventId notification is raised.
                        value.ReceiveItemEventLine.Add(this);
                        this._ParentBusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the reference clears the foreign key as well.
                        this._ParentBusinessEventId = default(int?);
                    }
                    this.SendPropertyChanged("ReceiveItemEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference to the location.
        /// This is a many-to-one parent relation.
        /// This property is internal and only for entity framework.
        /// </summary>
        [Mapped]
        private Location Location
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "Location");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._Location);
                }
                return this._Location;
            }
            set
            {
                var oldValue = this._Location;
                // Unlike Item and PurchaseOrderItemLine, this setter touches no collection on the
                // Location; it updates the reference and LocationId only, and raises Changed
                // before the Id is written.
                if (ReferenceEquals(oldValue, value) == false)
                {
                    this.SendPropertyChanging();
                    this._Location = value;
                    this.SendPropertyChanged("Location");
                    if (value != null)
                    {
                        this._LocationId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._LocationId = default(int?);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference to the item.
        /// This is a many-to-one parent relation.
        /// This property is internal and only for entity framework.
        /// </summary>
        [Mapped]
        private Item Item
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "Item");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._Item);
                }
                return this._Item;
            }
            set
            {
                var oldValue = this._Item;
                if (ReferenceEquals(oldValue, value) == false)
                {
                    this.SendPropertyChanging();
                    // Same two-sided update as ReceiveItemEvent, using the Item's
                    // ReceiveItemEventLine collection and the ItemId field.
                    if (oldValue != null)
                    {
                        this._Item = null;
                        oldValue.ReceiveItemEventLine.Remove(this);
                    }
                    this._Item = value;
                    if (value != null)
                    {
                        value.ReceiveItemEventLine.Add(this);
                        this._ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ItemId = default(int?);
                    }
                    this.SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference to the purchaseOrderItemLine.
        /// This is a many-to-one parent relation.
        /// This property is internal and only for entity framework.
        /// </summary>
        [Mapped]
        private PurchaseOrderItemLine PurchaseOrderItemLine
        {
            get
            {
                if (this._LazyLoader != null)
                {
                    this._LazyLoader.Load(this, "PurchaseOrderItemLine");
                }
                if (this._LoadInvoker != null)
                {
                    this._LoadInvoker.Invoke(this._PurchaseOrderItemLine);
                }
                return this._PurchaseOrderItemLine;
            }
            set
            {
                var oldValue = this._PurchaseOrderItemLine;
                // Same two-sided update, so the purchase order item line's ReceiveItemEventLine
                // collection holds the receipt lines assigned through this setter.
                if (ReferenceEquals(oldValue, value) == false)
                {
                    this.SendPropertyChanging();
                    if (oldValue != null)
                    {
                        this._PurchaseOrderItemLine = null;
                        oldValue.ReceiveItemEventLine.Remove(this);
                    }
                    this._PurchaseOrderItemLine = value;
                    if (value != null)
                    {
                        value.ReceiveItemEventLine.Add(this);
                        this._PurchaseOrderItemLineId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._PurchaseOrderItemLineId = default(int?);
                    }
                    this.SendPropertyChanged("PurchaseOrderItemLine");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    }

    public partial class ReceiveItemEventLine
    {
        /// <summary>
        /// Parent used by ILine and the Parent property; it is independent of ReceiveItemEvent and
        /// ParentBusinessEventId, and setting it changes neither.
        /// </summary>
        public ReceiveItemEvent _parent;
        /// <summary>
        /// Interface wrappers built on first use and cached; they are not serialized.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _amount;
        [NonSerialized]
        private IMutableAmount _unitAmount;
        /// <summary>
        /// Tracks this line's tax transaction; created by CreateTrackedTaxTransaction during
        /// construction and replaced by Copy.
        /// </summary>
        private TaxTransactionFacet<ReceiveItemEvent> _taxTransactionFacet;

        /// <summary>
        /// The chained constructor builds defaults and a fresh facet first, and Copy then
        /// overwrites them from the source.
        /// </summary>
        protected ReceiveItemEventLine(ReceiveItemEventLine source)
            : this()
        {
            this.Copy(source);
        }

        protected void Copy(ReceiveItemEventLine other)
        {
            // Entity state is copied by the base helper, then the facet is rebuilt from the
            // source's facet but bound to this line's TaxTransaction property, so the copy reads
            // and writes its own tax transaction through its own accessors.
            this.CopyEntity(other);
            this._taxTransactionFacet = new TaxTransactionFacet<ReceiveItemEvent>(
                other._taxTransactionFacet, this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }

        /// <summary>
        /// Explicit interface members forward to the mapped properties, so interface writes also go
        /// through their checks and notifications.
        /// </summary>
        int? IReceiveItemEventLine.ItemId
        {
            get
            {
                return this.ItemId;
            }
            set
            {
                this.ItemId = value;
            }
        }

        int? IReceiveItemEventLine.LocationId
        {
            get
            {
                return this.LocationId;
            }
            set
            {
                this.LocationId = value;
            }
        }

        /// <summary>
        /// Reads through this interface turn a null count into 0, whereas
        /// IInventoryBasedEventLine.UnitCount throws on null.
        /// </summary>
        decimal IReceiveItemEventLine.UnitCount
        {
            get
            {
                return this.UnitCount.GetValueOrDefault();
            }
            set
            {
                this.UnitCount = value;
            }
        }

        void IReceiveItemEventLine.Reverse()
        {
            this.Reverse();
        }

        /// <inheritdoc/>
        IMutableAmount IReceiveItemEventLine.UnitAmount
        {
            get
            {
                // The wrapper is built once and reads UnitAmount.Value on each get, so a read
                // while UnitAmount is null throws InvalidOperationException; writes go through the
                // UnitAmount setter and its decimal(19, 6) check.
                if (this._unitAmount == null)
                {
                    this.InitializeUnitAmount();
                }
                return this._unitAmount;
            }
        }

        private void InitializeUnitAmount()
        {
            this._unitAmount = new MutableAmount(() => this.UnitAmount.Value, (decimal _v) => this.UnitAmount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // _amount and _unitAmount are [NonSerialized]. _unitAmount is rebuilt here; _amount is
            // left to the Amount getter, which builds it once UnitAmount and UnitCount are set.
            this.InitializeUnitAmount();
            // Binds the facet's TaxTransaction accessors to this instance again after
            // deserialization.
            this._taxTransactionFacet.InjectFuncDelegates(() => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }

        /// <summary>
        /// Finance and description members forward to the inherited properties unchanged.
        /// </summary>
        int? IFinanceLine.AccountId
        {
            get
            {
                return this.AccountId;
            }
            set
            {
                this.AccountId = value;
            }
        }

        int? IFinanceLine.JobId
        {
            get
            {
                return this.JobId;
            }
            set
            {
                this.JobId = value;
            }
        }

        string IDescriptionLine.Description
        {
            get
            {
                return this.Description;
            }
            set
            {
                this.Description = value;
            }
        }

        /// <inheritdoc/>
        IMutableAmount IReceiveItemEventLine.Amount
        {
            get
            {
                // Both unit values are required before a total is handed out; a missing one raises
                // a data exception whose message names the field.
                if (!this.UnitAmount.HasValue)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "UnitAmount should not be null");
                }
                if (!this.UnitCount.HasValue)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "UnitCount should not be null");
                }
                // The total is computed on the first successful read and cached, so later changes
                // to UnitAmount or UnitCount do not change the wrapper already returned.
                if (this._amount == null)
                {
                    this.InitializeAmount();
                }
                return this._amount;
            }
        }

        decimal? IReceiveItemEventLine.AmountForeign
        {
            get
            {
                // Requires a unit count although the value returned is the stored AmountForeign,
                // not a product with UnitCount.
                if (!this.UnitCount.HasValue)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "UnitCount should not be null");
                }
                return this.AmountForeign;
            }
            set
            {
                this.AmountForeign = value;
            }
        }

        private void InitializeAmount()
        {
            var unitAmount = this.UnitAmount;
            var unitAmountForeign = this.UnitAmountForeign;
            var unitCount = this.UnitCount;
            // Example: UnitAmount 12.50 and UnitCount 4 give 50.00; a negative count, as after
            // Reverse, gives a negative total.
            decimal amount = unitAmount.Value * unitCount.Value;
            decimal? amountForeign = unitAmountForeign == null ? default(decimal?) : 
                unitAmountForeign.GetValueOrDefault() * unitCount.Value;
            this._amount = new MutableAmount(() => amount, (decimal _v) => amount = _v);
        }

        /// <summary>
        /// Clones the receive item objects as a new instance.
        /// </summary>
        /// <returns>A new instance.</returns>
        public ISAPIReceiveItemEventLine Clone()
        {
            // Copies through the protected copy constructor, so the clone gets its own tax facet;
            // the ILine clone goes through this method as well.
            return new ReceiveItemEventLine(this);
        }
        #region IInventoryBasedEventLine members

        int? IInventoryBasedEventLine.LocationId
        {
            get { return this.LocationId; }
            set { this.LocationId = value; }
        }

        #endregion
        #region IAmountsLine members

        /// <summary>
        /// IAmountsLine reuses the IReceiveItemEventLine members, so the same null checks and the
        /// cached total apply here.
        /// </summary>
        IMutableAmount IAmountsLine.Amount
        {
            get { return ((IReceiveItemEventLine) this).Amount; }
        }

        decimal? IAmountsLine.AmountForeign
        {
            get { return ((IReceiveItemEventLine) this).AmountForeign; }

            set { ((IReceiveItemEventLine) this).AmountForeign = value; }
        }
        #endregion

        ITaxTransaction IReceiveItemEventLine.TaxTransaction
        {
            // The tax transaction lives in the facet rather than in a field of this class; reads
            // and writes go through its TaxTransaction.Value.
            get { return this._taxTransactionFacet.TaxTransaction.Value; }

            set { this._taxTransactionFacet.TaxTransaction.Value = value; }
        }

        /// <summary>
        /// Reverses the signs of the amounts for this line.
        /// </summary>
        public void Reverse()
        {
            // Amount and AmountForeign are nullable, so null stays null; UnitAmount keeps its
            // sign. The count goes through the interface, which turns null into 0 and stores a
            // non-null result. Example: UnitCount 4 and Amount 50.00 become -4 and -50.00.
            this.Amount = -this.Amount;
            this.AmountForeign = -this.AmountForeign;
            ((IReceiveItemEventLine)this).UnitCount = ((IReceiveItemEventLine)this).UnitCount * -1m;
            // An attached tax transaction is reversed along with the line.
            if (((IReceiveItemEventLine)this).TaxTransaction != null)
            {
                ((IReceiveItemEventLine)this).TaxTransaction.Reverse();
            }
        }

        decimal IInventoryAmountEventLine.UnitAmount
        {
            get
            {
                // Non-nullable view: a null UnitAmount raises a data exception instead of reading
                // as 0.
                if (this.UnitAmount == null)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "IInventoryAmountEventLine UnitAmount should not be null");
                }
                return this.UnitAmount.Value;
            }

            set
            {
                this.UnitAmount = value;
            }
        }

        decimal? IInventoryAmountEventLine.UnitAmountForeign
        {
            get
            {
                return this.UnitAmountForeign;
            }

            set
            {
                this.UnitAmountForeign = value;
            }
        }

        /// <summary>
        /// TotalAmount maps to the stored Amount property, not to the cached product behind
        /// IReceiveItemEventLine.Amount.
        /// </summary>
        decimal IInventoryAmountEventLine.TotalAmount
        {
            get
            {
                if (this.Amount == null)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "IInventoryAmountEventLine Amount should not be null");
                }
                return this.Amount.Value;
            }

            set
            {
                this.Amount = value;
            }
        }

        decimal? IInventoryAmountEventLine.TotalAmountForeign
        {
            get
            {
                return this.AmountForeign;
            }

            set
            {
                this.AmountForeign = value;
            }
        }

        decimal IInventoryBasedEventLine.UnitCount
        {
            get
            {
                // Throws on null, unlike IReceiveItemEventLine.UnitCount, which returns 0.
                if (this.UnitCount == null)
                {
                    throw new HuxleyDataException(ExceptionCodes.InvalidDataContractSearchCombination, "IInventoryBasedEventLine UnitCount should not be null");
                }
                return this.UnitCount.Value;
            }

            set
            {
                this.UnitCount = value;
            }
        }

        #region ILine explicit implementation.
        ILine ICloneable<ILine>.Clone()
        {
            return (ILine)this.Clone();
        }

        /// <summary>
        /// The setter casts, so any ILineCollection other than a ReceiveItemEvent throws
        /// InvalidCastException, while null passes through.
        /// </summary>
        ILineCollection ILine.Parent
        {
            get
            {
                return this.Parent;
            }
            set
            {
                this.Parent = (ReceiveItemEvent)value;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the parent receive item event of this line.
        /// </summary>
        /// <remarks>
        /// Declared to properly implement ILine.Parent.
        /// </remarks>
        public ReceiveItemEvent Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = (ReceiveItemEvent)value;
            }
        }

        #region ICloneable<ReceiveItemEventLine> Members
        ReceiveItemEventLine ICloneable<ReceiveItemEventLine>.Clone()
        {
            return new ReceiveItemEventLine(this);
        }
        #endregion

        #region Tracking tax transaction

        /// <inheritdoc/>
        protected override void CreateTrackedTaxTransaction()
        {
            // Binds the facet to this line's TaxTransaction accessors; OnCreated calls this during
            // construction.
            this._taxTransactionFacet = new TaxTransactionFacet<ReceiveItemEvent>(this, () => this.TaxTransaction, tt => this.TaxTransaction = tt);
        }

        /// <inheritdoc/>
        public override void PrepareForInsert()
        {
            // The base preparation runs before the facet's, for insert and update alike.
            base.PrepareForInsert();
            this._taxTransactionFacet.PrepareForInsert();
        }

        /// <inheritdoc/>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            this._taxTransactionFacet.PrepareForUpdate();
        }

        /// <inheritdoc/>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // The entities to attach are the base list followed by the facet's list.
            return base.GetListForAttach().Concat(this._taxTransactionFacet.GetListForAttach());
        }

        /// <inheritdoc/>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // The facet's change list is merged into the base change list, the same way as for
            // delete below.
            var taxTransactionList = this._taxTransactionFacet.GetChangeListForUpdate();
            return base.GetChangeListForUpdate().MergeWith(taxTransactionList);
        }

        /// <inheritdoc/>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return base.GetChangeListForDelete().MergeWith(this._taxTransactionFacet.GetChangeListForDelete());
        }
        #endregion
    }
}
