/*
 * Represents a sale order line that bills time, created with line type 7. It holds a unit count
 * and unit of measure, unit amounts in local and foreign currency with optional inclusive
 * variants, and an optional activity. Each mapped setter ignores a value equal to the current one.
 * Numeric setters then check that the value fits decimal(19, 6), after which every mapped setter
 * raises changing and changed notifications and forces change detection. A mutable amount wrapper
 * sends interface reads and writes of the unit amount through the UnitAmount property, so those
 * writes get the same checks. CreateFromDynamic writes fields directly, skipping both checks and
 * notifications.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.ValidationFramework;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{


    /// <summary>
    /// Entity class which represents the entity 'TimeBillingLine'.<br/><br/>
    /// 
    /// </summary>
    [System.Serializable]
    public partial class SaleOrderTimeBillingLine : SaleOrderFinancialLine, ISAPISaleOrderTimeBillingLine, ISaleOrderTimeBillingLine, IOrderVoucherTimeBillingLine, IVoucherTimeBillingLine, ITimeBillingLine
    {
        private decimal _UnitCount;
        private string _UnitOfMeasure;
        private decimal _UnitAmount;
        private decimal _UnitAmountForeign;
        private int? _ActivityId;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;

        /// <summary>
        /// The activity navigation is not serialized. It is filled through the Activity getter,
        /// which uses the lazy loader when one is set.
        /// </summary>
        [NonSerialized]
        private Activity _Activity;

        /// <summary>
        /// The wrapper holds delegates that capture this instance, so it is not serialized.
        /// InitializeUnitAmount rebuilds it instead.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _unitAmount;

        /// <summary>
        /// Every constructor reaches this method, because the others chain to the parameterless
        /// one.
        /// </summary>
        private void OnCreated()
        {
            // Depending on base class in use we subscribe to our parents property change
            this.PropertyChanged += OnPropertyChangedEvent;

            InitializeUnitAmount();
        }

        /// <summary>
        /// Public constructor. Initiates all class members to their default values and calls OnCreated.
        /// </summary>
        public SaleOrderTimeBillingLine()
        {
            _Activity = default( Activity );

            // Set the type of TimeBillingLine
            this._Type = 7;

            // Runs after _Type is set, so the line's type is already in place when subscription
            // and wrapper setup happen.
            OnCreated();
        }

        /// <summary>
        /// Method is called when the object 
        /// is reconstructed.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext) => InitializeUnitAmount();

        /// <summary>
        /// Sets up this lines unit amount property to synchronise values back to 
        /// UnitAmount.
        /// </summary>
        private void InitializeUnitAmount()
        {
            // The delegates read and write the live property rather than a snapshot. A write such
            // as v = 12.5 therefore runs the precision check and raises notifications, just as a
            // direct assignment to UnitAmount would.
            _unitAmount = new MutableAmount(
                getter: () =>
                {
                    return UnitAmount;
                },
                setter: (v =>
                {
                    UnitAmount = v;
                })
            );
        }

        /// <summary>
        /// Holds the same type id that the parameterless constructor assigns to _Type.
        /// </summary>
        [NonSerialized]
        public static int SaleOrderTimeBillingLine_TypeId = 7;

        /// <summary>
        /// Public constructor, which allows passing lazy-load Lookups.
        /// </summary>
        /// <param name="lazyLoader">Contains ILazyLoader implementation of Entity Framework Core</param>
        /// <param name="loadInvoker">Contains ILoadInvoker implementation of Huxley framework</param>
        public SaleOrderTimeBillingLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, Huxley.Utilities.Context.ILoadInvoker loadInvoker)
            : this()
        {
            // These stay null when the parameterless constructor is used. The Activity getter then
            // just returns the stored field.
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Throws a data exception when the value does not fit a decimal(19, 6) column.
        /// </summary>
        /// <param name="value">Value to check.</param>
        private static void EnsureDecimalPrecision(decimal value)
        {
            try
            {
                // The converted result is thrown away; only the throw matters. At scale 6,
                // precision 19 leaves 13 integer digits, so a 14-digit integer part such as
                // 12345678901234 fails.
                SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
            }
            catch (Exception exception)
            {
                // Any failure becomes a HuxleyDataException with the original exception as its
                // inner exception.
                throw new HuxleyDataException(ExceptionCodes.DecimalPrecisionExceeded, exception);
            }
        }

        [Mapped]
        [Column("UnitCount")]
        public decimal UnitCount
        {
            get
            {
                return _UnitCount;
            }
            set
            {
                // Assigning the current value does nothing. It raises no notification and runs no
                // precision check.
                if (_UnitCount != value)
                {
                    // Validation runs before SendPropertyChanging. A rejected value leaves both
                    // the field and the listeners untouched.
                    EnsureDecimalPrecision(value);
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get
            {
                return _UnitOfMeasure;
            }
            set
            {
                if (_UnitOfMeasure != value)
                {
                    SendPropertyChanging();
                    _UnitOfMeasure = value;
                    SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UnitAmount")]
        public decimal UnitAmount
        {
            get
            {
                return _UnitAmount;
            }
            set
            {
                if (_UnitAmount != value)
                {
                    EnsureDecimalPrecision(value);
                    SendPropertyChanging();
                    _UnitAmount = value;
                    SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UnitAmountForeign")]
        public decimal UnitAmountForeign
        {
            get
            {
                return _UnitAmountForeign;
            }
            set
            {
                if (_UnitAmountForeign != value)
                {
                    EnsureDecimalPrecision(value);
                    SendPropertyChanging();
                    _UnitAmountForeign = value;
                    SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ActivityId")]
        public int? ActivityId
        {
            get
            {
                return _ActivityId;
            }
            set
            {
                // The nullable comparison treats null and any number as different, so moving from
                // null to 0 counts as a change.
                if (_ActivityId != value)
                {
                    SendPropertyChanging();
                    _ActivityId = value;
                    SendPropertyChanged("ActivityId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get
            {
                return _UnitAmountInclusive;
            }
            set
            {
                if (_UnitAmountInclusive != value)
                {
                    // Null is stored without a precision check. Only a present value is validated.
                    if (value.HasValue)
                    {
                        EnsureDecimalPrecision(value.Value);
                    }
                    SendPropertyChanging();
                    _UnitAmountInclusive = value;
                    SendPropertyChanged("UnitAmountInclusive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UnitAmountInclusiveForeign")]
        public decimal? UnitAmountInclusiveForeign
        {
            get
            {
                return _UnitAmountInclusiveForeign;
            }
            set
            {
                if (_UnitAmountInclusiveForeign != value)
                {
                    if (value.HasValue)
                    {
                        EnsureDecimalPrecision(value.Value);
                    }
                    SendPropertyChanging();
                    _UnitAmountInclusiveForeign = value;
                    SendPropertyChanged("UnitAmountInclusiveForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Activity Activity
        {
            get
            {
                // When a lazy loader is present, it is asked to load the navigation on every read.
                // The load invoker is then called with the current field, which may still be null.
                _LazyLoader?.Load(this, "Activity");
                _LoadInvoker?.Invoke(_Activity);
                return _Activity;
            }
            set
            {
                // The comparison is by reference, so a different Activity instance with equal data
                // still counts as a change.
                if (!ReferenceEquals(_Activity, value))
                {
                    SendPropertyChanging();
                    _Activity = value;
                    SendPropertyChanged("Activity");
                    if (value != null)
                    {
                        // The backing field is written directly, so no separate ActivityId
                        // notification is raised. The id comes from the activity's RealId.
                        _ActivityId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Clearing the activity also clears its id, keeping the two consistent.
                        _ActivityId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Protected constructor which clones an existing SaleOrderTimeBillingLine.
        /// </summary>
        /// <param name="source">Other object to clone</param>
        protected SaleOrderTimeBillingLine( SaleOrderTimeBillingLine source )
            : this()
        {
            // The chained this() runs first, so the type and the unit amount wrapper are set
            // before the source values are copied.
            Copy( source );
        }

        /// <inheritdoc/>
        public override ISAPISaleOrderLineBase Clone()
        {
            // The copy is made through the protected copy constructor, so the clone gets its own
            // unit amount wrapper bound to itself.
            return new SaleOrderTimeBillingLine( this );
        }

        /// <inheritdoc/>
        IMutableAmount IVoucherTimeBillingLine.UnitAmount
        {
            get
            {
                // The wrapper is rebuilt on every access. Callers always get one bound to this
                // instance, even if deserialization never created it.
                InitializeUnitAmount();
                return _unitAmount;
            }
        }

        /// <summary>
        /// This is a plain auto-property with no Mapped attribute and no change notifications.
        /// </summary>
        public decimal CostOfSales { get; set; }
    }

    #region Partial SaleOrderTimeBillingLine
    partial class SaleOrderTimeBillingLine
    {
        #region Public Methods
        public static SaleOrderTimeBillingLine CreateFromDynamic(dynamic dynamicOrderLine)
        {
            // The parameterless constructor is used, so the line has type 7 and a wired unit
            // amount before any values are filled in.
            var _orderLine = new SaleOrderTimeBillingLine();

            // Shared financial line fields are filled first; the time billing fields follow.
            SaleOrderFinancialLine.CreateFromDynamic(_orderLine, dynamicOrderLine);
            // The dynamic values are converted at runtime. A missing member, or a null where a
            // non-nullable decimal is expected, throws at this point, and the values bypass the
            // precision check.
            _orderLine._ActivityId = dynamicOrderLine.ActivityId;
            _orderLine._UnitAmount = dynamicOrderLine.UnitAmount;
            _orderLine._UnitAmountForeign = dynamicOrderLine.UnitAmountForeign;
            _orderLine._UnitAmountInclusive = dynamicOrderLine.UnitAmountInclusive;
            _orderLine._UnitAmountInclusiveForeign = dynamicOrderLine.UnitAmountInclusiveForeign;
            _orderLine._UnitCount = dynamicOrderLine.UnitCount;
            _orderLine._UnitOfMeasure = dynamicOrderLine.UnitOfMeasure;

            return _orderLine;
        }
        #endregion
    }
    #endregion Partial SaleOrderTimeBillingLine
}
