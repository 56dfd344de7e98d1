/*
 * Models one item line of a sale order as an entity whose properties map to database columns:
 * quantity, unit of measure, unit prices in base and foreign currency, tax-inclusive unit prices,
 * a percent discount, and links to an item and a location. Every scalar setter ignores an
 * unchanged value, checks decimals against precision 19 and scale 6, raises changing and changed
 * notifications, and then forces change detection. The Item and Location navigation properties
 * load on demand through the injected lazy loader and load invoker, and assigning either one also
 * writes the matching id field. The IVoucherItemLine members expose the unit and total amounts
 * through wrappers built from getter and setter delegates. SetUnitAmountInclusive derives a
 * tax-inclusive unit price from amount, tax, count and discount, and CreateFromDynamic fills a new
 * line from a dynamically typed object.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using static VALNEVIK.Huxley.API.ExceptionCodes;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Sale order item line class
    /// </summary>
    [Serializable]
    public class SaleOrderItemLine : SaleOrderFinancialLine, ISAPISaleOrderItemLine
    {
        /// <summary>
        /// Type identifier for this line kind; the default constructor writes the same value, 8,
        /// into _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderItemLine_TypeId = 8;

#pragma warning disable 649
        /// <summary>
        /// Backing fields for the mapped properties below. Only the setters validate and notify;
        /// CreateFromDynamic writes these fields directly and skips both.
        /// </summary>
        decimal _UnitCount;
        string _UnitOfMeasure;
        decimal _UnitAmount;
        decimal? _UnitAmountForeign;
        decimal _PercentDiscount;
        int? _ItemId; // int

        int? _LocationId;
        decimal? _UnitAmountInclusive;
        decimal? _UnitAmountInclusiveForeign;
#pragma warning restore 649

        /// <summary>
        /// Navigation and wrapper fields are excluded from serialization. After deserialization
        /// OnDeserialized rebuilds only _unitAmount, so _Location and _Item start out null.
        /// </summary>
        [NonSerialized]
        Location _Location;
        [NonSerialized]
        Item _Item;
        /// <summary>
        /// Built only by the IVoucherItemLine.TotalAmount getter, which replaces it on every read.
        /// </summary>
        [NonSerialized]
        IMutableAmount _totalAmount;
        [NonSerialized]
        IMutableAmount _unitAmount;

        /// <summary>
        /// Called from the constructor.
        /// </summary>
        void OnCreated()
        {
            // Subscribes the change handler and builds the unit-amount wrapper, so every
            // constructor that chains to the default one has both ready.
            PropertyChanged += OnPropertyChangedEvent;
            InitializeUnitAmount();
        }

        /// <summary>
        /// Initializes a new instance of the SaleOrderItemLine class.
        /// </summary>
        public SaleOrderItemLine()
        {
            _Location = null;
            _Item = null;
            // Marks the line with type 8, the same value as SaleOrderItemLine_TypeId.
            _Type = 8;
            OnCreated();
        }

        /// <summary>
        /// Initializes a new instance of the SaleOrderItemLine class.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader injected by EF.</param>
        /// <param name="loadInvoker">The load invoker singleton injected by Unity.</param>
        /// <remarks>
        /// Do not use input parameters in any way than to
        /// assign them to fields without prior checking.
        /// It may result in breaking EF lazy loading mechanism.
        /// </remarks>
        public SaleOrderItemLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // The chained default constructor has already run OnCreated. Per the remarks, the
            // injected services are only stored here, never called.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Gets or sets UnitCount.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitCount")]
        public decimal UnitCount
        {
            get { return _UnitCount; }
            set
            {
                // Assigning the current value does nothing: no validation, no notifications, no
                // change detection.
                if (_UnitCount != value)
                {
                    try
                    {
                        // Used only as a range check and the result is discarded. A value needing
                        // more than 13 integer digits (19 minus 6), for example 10000000000000,
                        // throws here.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                    }
                    // The check runs before SendPropertyChanging, so a rejected value leaves both
                    // the field and any observers untouched.
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets UnitOfMeasure.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.StringLength(5)]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get { return _UnitOfMeasure; }
            set
            {
                // This setter does not enforce the StringLength(5) annotation; any string, or
                // null, is stored as given.
                if (_UnitOfMeasure != value)
                {
                    SendPropertyChanging();
                    _UnitOfMeasure = value;
                    SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets UnitAmount.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmount")]
        public decimal UnitAmount
        {
            get { return _UnitAmount; }
            set
            {
                if (_UnitAmount != value)
                {
                    try
                    {
                        // Same precision 19, scale 6 check as UnitCount, also run before any
                        // notification.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                    }
                    SendPropertyChanging();
                    _UnitAmount = value;
                    SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets UnitAmountForeign.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get { return _UnitAmountForeign; }
            set
            {
                if (_UnitAmountForeign != value)
                {
                    // Null clears the value without a precision check; only non-null amounts are
                    // validated.
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                        }
                    }
                    SendPropertyChanging();
                    _UnitAmountForeign = value;
                    SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets PercentDiscount.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("PercentDiscount")]
        public decimal PercentDiscount
        {
            get { return _PercentDiscount; }
            set
            {
                if (_PercentDiscount != value)
                {
                    try
                    {
                        // The discount is checked only for precision, not for a range, so values
                        // such as 150 or -10 are stored. SetUnitAmountInclusive tests for 100
                        // separately.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                    }
                    SendPropertyChanging();
                    _PercentDiscount = value;
                    SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets ItemId.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("ItemId")]
        public int? ItemId
        {
            get { return _ItemId; }
            set
            {
                // Changes only the id. It leaves _Item and the item's SaleOrderItemLine collection
                // as they are, unlike the Item setter.
                if (_ItemId != value)
                {
                    SendPropertyChanging();
                    _ItemId = value;
                    SendPropertyChanged("ItemId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets LocationId.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("LocationId")]
        public int? LocationId
        {
            get { return _LocationId; }
            set
            {
                if (_LocationId != value)
                {
                    SendPropertyChanging();
                    _LocationId = value;
                    SendPropertyChanged("LocationId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets UnitAmountInclusive.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get { return _UnitAmountInclusive; }
            set
            {
                if (_UnitAmountInclusive != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            // Null skips validation, as in UnitAmountForeign.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                        }
                    }
                    SendPropertyChanging();
                    _UnitAmountInclusive = value;
                    SendPropertyChanged("UnitAmountInclusive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets UnitAmountInclusiveForeign.
        /// </summary>
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("UnitAmountInclusiveForeign")]
        public decimal? UnitAmountInclusiveForeign
        {
            get { return _UnitAmountInclusiveForeign; }
            set
            {
                if (_UnitAmountInclusiveForeign != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(DecimalPrecisionExceeded, ex);
                        }
                    }
                    SendPropertyChanging();
                    _UnitAmountInclusiveForeign = value;
                    SendPropertyChanged("UnitAmountInclusiveForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        Location Location
        {
            get
            {
                // Asks the lazy loader to load the Location navigation, then passes the current
                // value to the load invoker, before returning the field. Either service may be
                // absent, and then that step is skipped.
                _LazyLoader?.Load(this, "Location");
                _LoadInvoker?.Invoke(_Location);
                return _Location;
            }
            set
            {
                if (!ReferenceEquals(_Location, value))
                {
                    SendPropertyChanging();
                    _Location = value;
                    SendPropertyChanged("Location");
                    // Writes the backing field rather than LocationId, so only a "Location" change
                    // is raised. Assigning null clears the id.
                    _LocationId = value != null ? ((IEntityServices)value).RealId : null;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        // Item navigation properties

        [Mapped]
        Item Item
        {
            get
            {
                _LazyLoader?.Load(this, "Item");
                _LoadInvoker?.Invoke(_Item);
                return _Item;
            }
            set
            {
                // Compares by reference, so a different instance with the same id still counts as
                // a change.
                var old = _Item;
                if (!ReferenceEquals(old, value))
                {
                    SendPropertyChanging();
                    if (old != null)
                    {
                        // The field is cleared before the line is removed from the old item's
                        // collection, so during that Remove call this line no longer points at the
                        // old item.
                        _Item = null;
                        old.SaleOrderItemLine.Remove(this);
                    }
                    _Item = value;
                    if (value != null)
                    {
                        // Keeps both sides of the relation in step: the line is added to the new
                        // item's collection and the id is copied from the item's RealId. A null
                        // item clears the id.
                        value.SaleOrderItemLine.Add(this);
                        _ItemId = ((IEntityServices)value).RealId;
                    }
                    else
                        _ItemId = null;
                    SendPropertyChanged("Item");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Runs the default constructor first, so the handler subscription, the type value and the
        /// unit-amount wrapper exist before Copy(source) runs.
        /// </summary>
        protected SaleOrderItemLine(SaleOrderItemLine source)
            : this()
        {
            Copy(source);
        }

        /// <summary>
        /// Returns a new line built through the copy constructor, not this instance.
        /// </summary>
        public override ISAPISaleOrderLineBase Clone()
        {
            return new SaleOrderItemLine(this);
        }

        /// <summary>
        /// Builds a fresh wrapper on every read. Writes through it go to the UnitAmount property,
        /// so they get the precision check and notifications.
        /// </summary>
        IMutableAmount IVoucherItemLine.UnitAmount
        {
            get
            {
                InitializeUnitAmount();
                return _unitAmount;
            }
        }

        decimal? IVoucherItemLine.UnitAmountForeign
        {
            get { return UnitAmountForeign; }
            set { UnitAmountForeign = value; }
        }

        /// <summary>
        /// The wrapper reads a null Amount as 0 and writes through the Amount property.
        /// </summary>
        IMutableAmount IVoucherItemLine.TotalAmount
        {
            get
            {
                InitializeTotalAmount();
                return _totalAmount;
            }
        }

        /// <summary>
        /// The foreign total is stored in the inherited AmountForeign.
        /// </summary>
        decimal? IVoucherItemLine.TotalAmountForeign
        {
            get { return AmountForeign; }
            set { AmountForeign = value; }
        }

        /// <summary>
        /// Set the Unit Amount Inclusive.
        /// </summary>
        public void SetUnitAmountInclusive()
        {
            IVoucherItemLine item = this;
            // Does nothing once an inclusive unit amount is set, so an earlier or manual value is
            // never recalculated.
            if (UnitAmountInclusive.HasValue)
                return;
            // Both guards prevent division by zero: a UnitCount of 0, or a discount of 100, which
            // makes the divisor 1 - 100/100 equal to 0.
            if (item.TaxTransaction != null && UnitCount != 0 && PercentDiscount != 100)
            {
                if (Parent.IsForeignSale)
                {
                    // Example: foreign amount 90, foreign tax 22.5, count 3, discount 10 gives (90
                    // + 22.5) / 3 = 37.5, and 37.5 / 0.9 ≈ 41.67 per unit, with tax and before the
                    // discount. A null foreign amount counts as 0.
                    UnitAmountInclusiveForeign = (item.AmountForeign.GetValueOrDefault() + item.TaxTransaction.EffectiveTaxAmountForeign) / UnitCount / (1 - PercentDiscount / 100);
                    // Converts the foreign value back with the exchange rate, using 1 when the
                    // rate is null, then rounds it. Example: 50 at rate 2 gives 25 before
                    // rounding.
                    UnitAmountInclusive = RoundingUtility.RoundUnitAmount(UnitAmountInclusiveForeign.GetValueOrDefault() / Parent.CurrencyExchangeRate.GetValueOrDefault(1));
                }
                else
                {
                    // Same formula in base currency. Example: amount 100, tax 25, count 5,
                    // discount 0 gives 125 / 5 / 1 = 25.
                    UnitAmountInclusive = (item.Amount.Value + item.TaxTransaction.EffectiveTaxAmount.Value) / UnitCount / (1 - PercentDiscount / 100);
                }
            }
            else
            {
                // Without tax, with zero units, or at a full discount, the inclusive price falls
                // back to the plain unit amount, and the foreign one to UnitAmountForeign on
                // foreign sales.
                UnitAmountInclusive = item.UnitAmount.Value;
                if (Parent.IsForeignSale)
                    UnitAmountInclusiveForeign = item.UnitAmountForeign;
            }
        }

        void InitializeTotalAmount()
        {
            // The getter reads a null Amount as 0. The setter goes through the Amount property.
            _totalAmount = new MutableAmount(
                () => Amount.GetValueOrDefault(),
                v => { Amount = v; });
        }

        void InitializeUnitAmount()
        {
            // The delegates capture this instance, so the wrapper always reads and writes the live
            // UnitAmount property.
            _unitAmount = new MutableAmount(
                () => UnitAmount,
                v => { UnitAmount = v; });
        }

        /// <summary>
        /// Serialization skips _unitAmount, so it is rebuilt here; _totalAmount needs no rebuild
        /// because its getter creates it on each read.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeUnitAmount();
        }

        /// <summary>
        /// Migrates the given v11.6 dynamically typed order line into an empty SaleOrderItemLine aggregate root.
        /// </summary>
        /// <param name="dynamicOrderLine">The dynamically typed v11.6 sale order item line.</param>
        /// <returns>A migrated SaleOrderItemLine.</returns>
        public static SaleOrderItemLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            // The default constructor supplies the handler subscription, the type value and the
            // wrapper; the base CreateFromDynamic then fills the inherited fields.
            SaleOrderItemLine migratedOrderLine = new SaleOrderItemLine();
            SaleOrderFinancialLine.CreateFromDynamic(migratedOrderLine, dynamicOrderLine);
            // Writes the backing fields directly, so no precision check, notification or change
            // detection runs. Each dynamic member is converted at run time and fails there if it
            // cannot convert to the field's type.
            migratedOrderLine._ItemId = dynamicOrderLine.ItemId;
            migratedOrderLine._LocationId = dynamicOrderLine.LocationId;
            migratedOrderLine._UnitAmount = dynamicOrderLine.UnitAmount;
            migratedOrderLine._UnitAmountForeign = dynamicOrderLine.UnitAmountForeign;
            migratedOrderLine._UnitAmountInclusive = dynamicOrderLine.UnitAmountInclusive;
            migratedOrderLine._UnitAmountInclusiveForeign = dynamicOrderLine.UnitAmountInclusiveForeign;
            migratedOrderLine._PercentDiscount = dynamicOrderLine.PercentDiscount;
            migratedOrderLine._UnitCount = dynamicOrderLine.UnitCount;
            migratedOrderLine._UnitOfMeasure = dynamicOrderLine.UnitOfMeasure;

            return migratedOrderLine;
        }
    }
}
