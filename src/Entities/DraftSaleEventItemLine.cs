/*
 * Represents one draft sale-event line for an item, holding unit count, local and foreign unit
 * prices (exclusive and inclusive), a discount, a location and an item, each mapped to its own
 * column. Every decimal setter checks that the value fits SQL precision 19 and scale 6. Each
 * setter then raises change notifications and forces change detection. Several explicit interface
 * implementations expose the same fields under different null rules: some throw, some substitute
 * zero and some pass null through. Instances come from the default constructor (line type 19,
 * zeroed amounts), the lazy-loading constructor, Clone through the copy constructor, or
 * CreateFromDynamic, which fills backing fields directly.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class DraftSaleEventItemLine : DraftSaleEventFinancialLine, 
        ISAPIDraftSaleEventItemLine,
        IDraftSaleEventItemLine,
        IDraftSaleEventLineBase, 
        IDraftItemLine
    {
        /// <summary>
        /// Snapshot of the base Amount, served through IDraftVoucherItemLine.TotalAmount. It is
        /// excluded from serialization, so OnDeserialized rebuilds it.
        /// </summary>
        [NonSerialized]
        private decimal? _totalAmount;
        /// <summary>
        /// Snapshot of UnitAmount for IDraftVoucherItemLine.UnitAmount, rebuilt the same way as
        /// _totalAmount.
        /// </summary>
        [NonSerialized]
        private decimal? _unitAmount;

        /// <summary>
        /// Backing store for IDraftSaleEventItemLine.UnitBackOrder only. It has no Mapped
        /// attribute, setting it raises no change notification, and it is still serialized.
        /// </summary>
        private decimal _unitBackorder;       
        
        /// <summary>
        /// Chains to this() so the type id and zeroed amounts are set before Copy(other) is applied
        /// on top of them.
        /// </summary>
        protected DraftSaleEventItemLine(DraftSaleEventItemLine other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// A null UnitCount is read as 0 through this interface, while IDraftItemLine.UnitCount
        /// throws for the same state. For example, a fresh line whose count was set to null reads 0
        /// here.
        /// </summary>
        decimal? IDraftVoucherItemLine.UnitCount
        {
            get { return UnitCount ?? 0; }
            set { UnitCount = value; }
        }

        decimal? IDraftVoucherItemLine.UnitAmount
        {
            // The snapshot is refreshed from UnitAmount on every read, so it cannot lag behind the
            // property. The interface offers no setter here, so writes must go through UnitAmount
            // or IDraftItemLine.UnitAmount.
            get
            {
                InitializeUnitAmount();
                return _unitAmount;
            }
        }

        decimal? IDraftVoucherItemLine.UnitAmountForeign
        {
            get { return UnitAmountForeign; }
            set { UnitAmountForeign = value; }
        }

        decimal? IDraftVoucherItemLine.TotalAmount
        {
            // Same refresh-on-read pattern as UnitAmount above, but taken from the inherited
            // Amount.
            get
            {
                InitializeTotalAmount();
                return _totalAmount;
            }
        }

        decimal? IDraftVoucherItemLine.TotalAmountForeign
        {
            // The foreign total maps to the inherited AmountForeign, not to any field of this
            // class.
            get { return AmountForeign; }
            set { AmountForeign = value; }
        }

        decimal IDraftSaleEventItemLine.UnitBackOrder
        {
            get { return _unitBackorder; }
            set { _unitBackorder = value; }
        }

        /// <summary>
        /// Returns a new line built by the copy constructor, so it starts from the default values
        /// before Copy runs.
        /// </summary>
        public override ISAPIDraftSaleEventLineBase Clone()
        {
            return new DraftSaleEventItemLine(this);
        }

        /// <summary>
        /// The base reversal runs first, then the count is negated, so a count of 5 becomes -5. If
        /// UnitCount is null, the exception is thrown after base.Reverse has already changed the
        /// line.
        /// </summary>
        public override void Reverse()
        {
            base.Reverse();

            if (UnitCount != null)
            {
                UnitCount = -UnitCount.Value;
            }
            else
            {
                throw new HuxleyDataException(ExceptionCodes.IsNull, "UnitCount should not be null");
            }           
        }

        /// <summary>
        /// Unlike IDraftVoucherItemLine.UnitAmount, which returns null, this getter throws
        /// HuxleyDataException when UnitAmount is null. The setter passes null straight through to
        /// the validated property.
        /// </summary>
        decimal? IDraftItemLine.UnitAmount
        {
            get
            {
                if (UnitAmount != null)
                {
                    return UnitAmount.Value;
                }
                else
                {
                    throw new HuxleyDataException(ExceptionCodes.IsNull, "IItemLine UnitAmount should not be null");
                }
            }
            set
            {
                UnitAmount = value;               
            }
        }

        /// <summary>
        /// Throws on a null count where IDraftVoucherItemLine.UnitCount would return 0. Callers
        /// using this interface must make sure UnitCount was set first.
        /// </summary>
        decimal? IDraftItemLine.UnitCount
        {
            get
            {
                if (UnitCount != null)
                {
                    return UnitCount.Value;
                }
                else
                {
                    throw new HuxleyDataException(ExceptionCodes.IsNull, "IItemLine UnitCount should not be null");
                }
            }
            set
            {
                UnitCount = value;             
            }
        }

        /// <summary>
        /// Copies the inherited Amount into the non-serialized cache used by
        /// IDraftVoucherItemLine.TotalAmount.
        /// </summary>
        private void InitializeTotalAmount()
        {
            _totalAmount = Amount;
        }

        /// <summary>
        /// Copies UnitAmount into the non-serialized cache used by
        /// IDraftVoucherItemLine.UnitAmount.
        /// </summary>
        private void InitializeUnitAmount()
        {
            _unitAmount = UnitAmount;
        }

        #region Create From Derived Dynamic Line, for Web API, etc.

        /// <summary>
        /// Constructors do not run during formatter deserialization, so both NonSerialized caches
        /// come back null. This callback fills them from the deserialized Amount and UnitAmount.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeTotalAmount();

            InitializeUnitAmount();
        }

        /// <summary>
        /// Builds a line from a dynamically typed source by writing backing fields directly. That
        /// skips the precision checks, change notifications and ForceDetectChanges that the
        /// property setters perform. Each member is resolved at run time. ItemId and LocationId are
        /// copied, but the Item and Location navigations stay null.
        /// </summary>
        internal static DraftSaleEventItemLine CreateFromDynamic(dynamic draftEntityLine)
        {
            DraftSaleEventItemLine result = new DraftSaleEventItemLine();

            result._RecordID = draftEntityLine.RecordID;
      
            result._UnitCount = draftEntityLine.UnitCount;
            result._UnitAmount = draftEntityLine.UnitAmount;
            result._UnitAmountForeign = draftEntityLine.UnitAmountForeign;
            result._UnitAmountInclusive = draftEntityLine.UnitAmountInclusive;
            result._UnitAmountInclusiveForeign = draftEntityLine.UnitAmountInclusiveForeign;
            result._PercentDiscount = draftEntityLine.PercentDiscount;

            result._LocationId = draftEntityLine.LocationId;           
            result._ItemId = draftEntityLine.ItemId;
          
            result._UnitOfMeasure = draftEntityLine.UnitOfMeasure;

            // The shared base helper fills the fields common to all sale-event lines after the
            // item-specific ones are set.
            DraftSaleEventLineBase.CreateFromDynamic(result, draftEntityLine);

            return result;
        }

        #endregion


        /// <summary>
        /// Sets the three amounts through their setters, so change notifications fire. The caches
        /// are filled afterwards so they hold the same zeros, not null.
        /// </summary>
        private void OnCreated()
        {
            UnitAmount = 0;
            Amount = 0;
            UnitCount = 0;

            InitializeUnitAmount();
            InitializeTotalAmount();
        }

        /// <summary>
        /// Clears both navigations and stamps the line type 19, the same value as
        /// DraftSaleEventItemLine_TypeId. OnCreated then zeroes the amounts.
        /// </summary>
        public DraftSaleEventItemLine()
        {
            _Item = null;
            _Location = null;
            _Type = 19;
            OnCreated();
        }

        /// <summary>
        /// Runs the default constructor first. It then stores the loaders that the Item and
        /// Location getters call before returning their fields.
        /// </summary>
        public DraftSaleEventItemLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Public static mirror of the type id written to _Type in the default constructor.
        /// </summary>
        [System.NonSerialized]
        public static int DraftSaleEventItemLine_TypeId = 19;

        private System.Nullable<decimal> _UnitCount;

        private string _UnitOfMeasure;

        private System.Nullable<decimal> _UnitAmount;

        private System.Nullable<decimal> _UnitAmountForeign;

        private System.Nullable<decimal> _PercentDiscount;


        private System.Nullable<int> _LocationId;

        private System.Nullable<int> _ItemId;

        private System.Nullable<decimal> _UnitAmountInclusive;

        private System.Nullable<decimal> _UnitAmountInclusiveForeign;

        private Item _Item;

        [System.NonSerialized]
        private Location _Location;

        /// <summary>
        /// Mapped to the UnitCount column and validated to fit decimal(19,6).
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
        public System.Nullable<decimal> UnitCount
        {
            get
            {
                return this._UnitCount;
            }
            set
            {
                // Assigning the current value does nothing: no validation, no notifications and no
                // change detection.
                if ((this._UnitCount != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            // The converted result is discarded; the call only serves as a range
                            // check. It throws when the value cannot be expressed with precision
                            // 19 and scale 6, for example at 10000000000000, which has 14 integer
                            // digits. The stored value is the original input.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
                        }
                    }
                    // The notifications bracket the assignment, Changing before and Changed after,
                    // and change detection is forced last so the tracker sees the final value.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The StringLength(5) annotation is not enforced by this setter, so longer strings are
        /// stored here unchanged.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.StringLength(5)]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
                if ((this._UnitOfMeasure != value))
                {
                    this.SendPropertyChanging();
                    this._UnitOfMeasure = value;
                    this.SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same decimal(19,6) check and notification order as UnitCount. IDraftItemLine.UnitAmount
        /// and the UnitAmount cache both read from this property.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmount")]
        public System.Nullable<decimal> UnitAmount
        {
            get
            {
                return this._UnitAmount;
            }
            set
            {
                if ((this._UnitAmount != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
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
        /// Foreign-currency unit price with the same decimal(19,6) validation.
        /// IDraftVoucherItemLine.UnitAmountForeign reads and writes it directly.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountForeign")]
        public System.Nullable<decimal> UnitAmountForeign
        {
            get
            {
                return this._UnitAmountForeign;
            }
            set
            {
                if ((this._UnitAmountForeign != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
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
        /// Discount percentage, validated only for decimal(19,6) fit, not for any 0 to 100 range.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("PercentDiscount")]
        public System.Nullable<decimal> PercentDiscount
        {
            get
            {
                return this._PercentDiscount;
            }
            set
            {
                if ((this._PercentDiscount != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
                        }
                    }
                    this.SendPropertyChanging();
                    this._PercentDiscount = value;
                    this.SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// An integer key with no range check. Setting it does not clear or reload a Location
        /// already held in _Location.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("LocationId")]
        public System.Nullable<int> LocationId
        {
            get
            {
                return this._LocationId;
            }
            set
            {
                if ((this._LocationId != value))
                {
                    this.SendPropertyChanging();
                    this._LocationId = value;
                    this.SendPropertyChanged("LocationId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting ItemId directly leaves any loaded _Item untouched, so the two can differ until
        /// the navigation is reloaded or reassigned.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
        public System.Nullable<int> ItemId
        {
            get
            {
                return this._ItemId;
            }
            set
            {
                if ((this._ItemId != value))
                {
                    this.SendPropertyChanging();
                    this._ItemId = value;
                    this.SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Inclusive unit price, validated like the other decimals. Nothing here derives it from
        /// UnitAmount or keeps the two in step.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountInclusive")]
        public System.Nullable<decimal> UnitAmountInclusive
        {
            get
            {
                return this._UnitAmountInclusive;
            }
            set
            {
                if ((this._UnitAmountInclusive != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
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
        /// Foreign inclusive unit price, validated like the other decimals and set independently of
        /// UnitAmountForeign.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountInclusiveForeign")]
        public System.Nullable<decimal> UnitAmountInclusiveForeign
        {
            get
            {
                return this._UnitAmountInclusiveForeign;
            }
            set
            {
                if ((this._UnitAmountInclusiveForeign != value))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (System.Exception innerException)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(VALNEVIK.Huxley.API.ExceptionCodes.SetValueOutOfRange, innerException);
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
        /// The getter asks the lazy loader to fill the navigation, then passes the field to the
        /// load invoker. Both calls are null-conditional, so a line made with the default
        /// constructor just returns the field.
        /// </summary>
        [Mapped]
        public Item Item
        {
            get
            {
                this._LazyLoader?.Load(this, "Item");
      
                _LoadInvoker?.Invoke(_Item);

                return this._Item;
            }
            set
            {
                if ((this._Item != value))
                {
                    this.SendPropertyChanging();
                    this._Item = value;
                    this.SendPropertyChanged("Item");
                    // Keeps the foreign key in step with the navigation, using the item's RealId
                    // or null. It writes the field directly, so no ItemId change notification is
                    // raised.
                    if ((value != null))
                    {
                        this._ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ItemId = default(System.Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// A private navigation that follows the same load and key-sync pattern as Item, keeping
        /// _LocationId in step with the assigned location.
        /// </summary>
        [Mapped]
        private Location Location
        {
            get
            {
                this._LazyLoader?.Load(this, "Location");
                _LoadInvoker?.Invoke(_Location);

                return this._Location;
            }
            set
            {
                if ((this._Location != value))
                {
                    this.SendPropertyChanging();
                    this._Location = value;
                    this.SendPropertyChanged("Location");
                    if ((value != null))
                    {
                        this._LocationId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._LocationId = default(System.Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
    }
}
