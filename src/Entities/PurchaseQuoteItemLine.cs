/*
 * Represents one item line of a purchase quote as an Entity Framework Core mapped entity. It adds
 * unit count, unit of measure, unit and inclusive amounts, discount and an item link to the
 * financial line it derives from. Every mapped setter follows the same pattern: skip unchanged
 * values, check decimals against SQL precision 19 and scale 6, raise changing and changed
 * notifications, then force change detection. The Item navigation keeps the item's line collection
 * and the ItemId key in step with each other. Explicit IVoucherItemLine and IItemLine members
 * expose the same data through MutableAmount wrappers that read and write the mapped properties.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Data.SqlTypes;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Services.API.Core;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Utilities.Context;
    
    
    /// <summary>
    /// There are no comments for PurchaseQuoteItemLine in the schema.
    /// </summary>
    [Serializable()]
    public class PurchaseQuoteItemLine : PurchaseQuoteFinancialLine, ISAPIPurchaseQuoteItemLine, IPurchaseQuoteItemLine
    {
        #region Fields
        
        /// <summary>
        /// Backing fields for the mapped columns; only CreateFromDynamic writes them directly,
        /// bypassing the validation and notifications in the property setters.
        /// </summary>
        private decimal? _UnitCount;
        private String _UnitOfMeasure;
        private decimal? _UnitAmount;
        private decimal? _UnitAmountForeign;
        private decimal _PercentDiscount;
        private Nullable<int> _ItemId;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;
        /// <summary>
        /// Excluded from serialization, so a deserialized line has a null item until the lazy
        /// loader fills it.
        /// </summary>
        [NonSerialized()]
        private Item _Item;
        [NonSerialized]
        private IMutableAmount _totalAmount;
        /// <summary>
        /// Wrappers are excluded from serialization because they hold delegates; OnDeserialized
        /// rebuilds the unit amount wrapper, and the total amount wrapper is rebuilt on every
        /// access.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _unitAmount;
        
        #endregion

        /// <summary>
        /// Runs at the end of the parameterless constructor. The zero assignments go through the
        /// validating setters and occur before OnPropertyChangedEvent is subscribed, so that
        /// handler does not receive them. The unit amount wrapper is created last, once UnitAmount
        /// holds 0 rather than null.
        /// </summary>
        private void OnCreated()
        {
            this.UnitCount = 0m;
            this.UnitAmount = 0m;
            this.PropertyChanged += this.OnPropertyChangedEvent;
            this.InitializeUnitAmount();
        }
        
        #region Default Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuoteItemLine"/> class which will use lazy loading of navigation properties. 
        /// </summary>
        public PurchaseQuoteItemLine() : 
                base()
        {
            this._Item = default(Item);
            // Sets the inherited type code to 7, the same value as the static
            // PurchaseQuoteItemLine_TypeId.
            _Type = 7;
            this.OnCreated();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuoteItemLine"/> class which will use lazy loading of navigation properties.
        /// </summary>
        /// <param name="lazyLoader">The service providing lazy loading capabilities.</param>      
        /// <param name="loadInvoker">The load invoker.</param>    
        public PurchaseQuoteItemLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : 
                this()
        {
            // The chained parameterless constructor has already run OnCreated, so the default zero
            // values are assigned before any loader is attached.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion

        #region Class Property Declarations
        /// <summary>
        /// There are no comments for UnitCount in the schema.
        /// </summary>
        [Mapped()]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return this._UnitCount;
            }
            set
            {
                // Nullable comparison treats two nulls as equal, so assigning null to a null field
                // raises no notification and does no validation.
                if (this._UnitCount != value)
                {
                    if ((value.HasValue == true))
                    {
                        // Validate range and scale for value.
                        try
                        {
                            // The converted SqlDecimal is discarded and the field keeps the value
                            // as given. Only a failure to fit precision 19, scale 6 rejects it, so
                            // at most 13 digits may precede the decimal point: 1234567890123.5
                            // fits, while 12345678901234 (14 digits) throws and is rewrapped as
                            // ParameterValueOutOfRange.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
                        }
                    }
                    // The changing notification precedes the assignment and the changed
                    // notification follows it, so listeners see the old value first and the new
                    // value second.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for UnitOfMeasure in the schema.
        /// </summary>
        [Mapped()]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public String UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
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
        /// There are no comments for UnitAmount in the schema.
        /// </summary>
        [Mapped()]
        [Column("UnitAmount")]
        public decimal? UnitAmount
        {
            get
            {
                return this._UnitAmount;
            }
            set
            {
                if (this._UnitAmount != value)
                {
                    if ((value.HasValue == true))
                    {
                        // Validate range and scale for value.
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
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
        /// There are no comments for UnitAmountForeign in the schema.
        /// </summary>
        [Mapped()]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get
            {
                return this._UnitAmountForeign;
            }
            set
            {
                if (this._UnitAmountForeign != value)
                {
                    if ((value.HasValue == true))
                    {
                        // Validate range and scale for value.
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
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
        /// There are no comments for PercentDiscount in the schema.
        /// </summary>
        [Mapped()]
        [Column("PercentDiscount")]
        public decimal PercentDiscount
        {
            get
            {
                return this._PercentDiscount;
            }
            set
            {
                // PercentDiscount is not nullable, so every changed value is range-checked; there
                // is no null branch as in the other decimal setters.
                if (this._PercentDiscount != value)
                {
                    // Validate range and scale for value.
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
                    }
                    this.SendPropertyChanging();
                    this._PercentDiscount = value;
                    this.SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for ItemId in the schema.
        /// </summary>
        [Mapped()]
        [Column("ItemId")]
        public Nullable<int> ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                // This setter changes only the key. It does not update the Item navigation,
                // whereas the Item setter keeps both in step.
                if (this._ItemId != value)
                {
                    this.SendPropertyChanging();
                    this._ItemId = value;
                    this.SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for UnitAmountInclusive in the schema.
        /// </summary>
        [Mapped()]
        [Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get
            {
                return this._UnitAmountInclusive;
            }
            set
            {
                if (this._UnitAmountInclusive != value)
                {
                    if ((value.HasValue == true))
                    {
                        // Validate range and scale for value.
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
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
        /// There are no comments for UnitAmountInclusiveForeign in the schema.
        /// </summary>
        [Mapped()]
        [Column("UnitAmountInclusiveForeign")]
        public decimal? UnitAmountInclusiveForeign
        {
            get
            {
                return this._UnitAmountInclusiveForeign;
            }
            set
            {
                if (this._UnitAmountInclusiveForeign != value)
                {
                    if ((value.HasValue == true))
                    {
                        // Validate range and scale for value.
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ParameterValueOutOfRange, e);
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
        /// There are no comments for Item in the schema.
        /// </summary>
        [Mapped()]
        private Item Item
        {
            get
            {
                // Each read asks the lazy loader to load the navigation, then passes the current
                // value to the load invoker. Both are null on lines built with the parameterless
                // constructor, in which case the getter just returns the field.
                this._LazyLoader?.Load(this, "Item");
                this._LoadInvoker?.Invoke(this._Item);
                return this._Item;
            }
            set
            {
                Item previousValue = this._Item;
                if ((object.ReferenceEquals(previousValue, value) != true))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The field is cleared before the line is removed from the old item's
                        // collection, so during that removal this line no longer points at the
                        // previous item.
                        this._Item = default(Item);
                        previousValue.PurchaseQuoteItemLine.Remove(this);
                    }
                    this._Item = value;
                    if ((value != null))
                    {
                        value.PurchaseQuoteItemLine.Add(this);
                        // The key is copied from the item's RealId straight into the field, so no
                        // separate ItemId notification is raised; only the Item change is
                        // announced. Setting null clears the key.
                        this._ItemId = ((IEntityServices)(value)).RealId;
                    }
                    else
                    {
                        this._ItemId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseQuoteItemLine"/> class.
        /// </summary>
        /// <param name="source">Instance of <see cref="PurchaseQuoteItemLine"/> to copy from.</param>
        protected PurchaseQuoteItemLine(PurchaseQuoteItemLine source) : 
                this()
        {
            // The parameterless constructor runs first, so OnCreated defaults and the event
            // subscription are in place before Copy overwrites the values from the source.
            this.Copy(source);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public override ISAPIPurchaseQuoteLineBase Clone()
        {
            return new PurchaseQuoteItemLine(this);
        }

        decimal IVoucherItemLine.UnitCount
        {
            // Unlike the nullable property, this view cannot return null: an unset count throws
            // HuxleyDataException with ValueNotSet. The setter goes through the range-checked
            // UnitCount setter.
            get => UnitCount != null ? (decimal)UnitCount : throw new HuxleyDataException(ExceptionCodes.ValueNotSet);
            set => UnitCount = value;
        }

        IMutableAmount IVoucherItemLine.TotalAmount
        {
            get
            {
                // A new wrapper is built on each read. Because it only delegates to Amount,
                // earlier wrappers stay valid and show the same value.
                this.InitializeTotalAmount();
                return this._totalAmount;
            }
        }

        decimal? IVoucherItemLine.TotalAmountForeign
        {
            get
            {
                return AmountForeign;
            }
            set
            {
                // Assigning null stores 0 in AmountForeign, so a null written through this view
                // reads back as 0, not null.
                AmountForeign = value.GetValueOrDefault();
            }
        }

        IMutableAmount IVoucherItemLine.UnitAmount
        {
            get
            {
                // Also rebuilt on each read. Reading Value through the wrapper throws
                // InvalidOperationException when UnitAmount is null, because the getter delegate
                // uses UnitAmount.Value.
                this.InitializeUnitAmount();
                return this._unitAmount;
            }
        }

        decimal? IVoucherItemLine.UnitAmountForeign
        {
            get
            {
                return UnitAmountForeign;
            }
            set
            {
                UnitAmountForeign = value;
            }
        }

        decimal IVoucherItemLine.PercentDiscount
        {
            get
            {
                return PercentDiscount;
            }
            set
            {
                PercentDiscount = value;
            }
        }

        int? IVoucherItemLine.ItemId
        {
            get
            {
                return ItemId;
            }
            set
            {
                ItemId = value;
            }
        }

        decimal IItemLine.UnitCount
        {
            // Forwards to the IVoucherItemLine member, so an unset count throws the same
            // ValueNotSet exception here.
            get => ((IVoucherItemLine)this).UnitCount;
            set => ((IVoucherItemLine)this).UnitCount = value;
        }

        decimal IItemLine.UnitAmount
        {
            // Goes through the unit amount wrapper. A null UnitAmount makes this getter throw, and
            // the setter writes through the range-checked UnitAmount setter.
            get => ((IVoucherItemLine)this).UnitAmount.Value;
            set => ((IVoucherItemLine)this).UnitAmount.Value = value;
        }

        private void InitializeTotalAmount()
        {
            // The delegates capture this instance and read or write Amount on every call, so the
            // wrapper stores no value of its own.
            this._totalAmount = new Utilities.MutableAmount(() => Amount, (_v) => Amount = _v);
        }

        private void InitializeUnitAmount()
        {
            // Writing through this wrapper assigns the nullable UnitAmount property and so runs
            // its validation and notifications. For example, setting 2.5 stores 2.5, and the next
            // Value read returns 2.5.
            this._unitAmount = new Utilities.MutableAmount(() => UnitAmount.Value, (_v) => UnitAmount = _v);
        }

        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext streamingContext)
        {
            // Deserialization skips constructors and OnCreated, so the delegate-based unit amount
            // wrapper must be recreated here or it would stay null.
            this.InitializeUnitAmount();
        }
        #endregion

        /// <summary>
        /// Matches the type code assigned to _Type in the parameterless constructor.
        /// </summary>
        [NonSerialized]
        public static int PurchaseQuoteItemLine_TypeId = 7;

        public static PurchaseQuoteItemLine CreateFromDynamic(dynamic dynamicQuoteLine)
        {
            var quoteLine = new PurchaseQuoteItemLine();
            // The new line has already run OnCreated, so UnitCount and UnitAmount start at 0. The
            // base helper then fills the inherited financial fields before the item fields below
            // are copied.
            PurchaseQuoteFinancialLine.CreateFromDynamic(quoteLine, dynamicQuoteLine);

            // Values are bound at runtime and written straight to the fields, with no range check,
            // notification or change detection. A missing member or an incompatible type throws at
            // runtime; for example, a null PercentDiscount cannot convert to the non-nullable
            // decimal field.
            quoteLine._ItemId = dynamicQuoteLine.ItemId;
            quoteLine._PercentDiscount = dynamicQuoteLine.PercentDiscount;
            quoteLine._UnitAmount = dynamicQuoteLine.UnitAmount;
            quoteLine._UnitAmountForeign = dynamicQuoteLine.UnitAmountForeign;
            quoteLine._UnitAmountInclusive = dynamicQuoteLine.UnitAmountInclusive;
            quoteLine._UnitAmountInclusiveForeign = dynamicQuoteLine.UnitAmountInclusiveForeign;
            quoteLine._UnitCount = dynamicQuoteLine.UnitCount;
            quoteLine._UnitOfMeasure = dynamicQuoteLine.UnitOfMeasure;

            return quoteLine;
        }
    }
}
