/*
 * Represents a sale event line billed by time, holding a unit count, a unit of measure, plain,
 * foreign and inclusive unit amounts, and a link to an activity, all mapped to database columns.
 * Each mapped setter does nothing when the value is unchanged; otherwise it checks decimals
 * against SQL precision 19 and scale 6, raises changing and changed notifications, and forces
 * change detection. The line is also exposed through voucher and time-billing interfaces, where
 * unit amount and cost of sales are wrapped in MutableAmount objects built from getter and setter
 * delegates. Those wrappers are not serialized, so they are rebuilt on construction, copying and
 * deserialization. CreateFromDynamic fills the backing fields directly from a runtime-bound
 * source, skipping the setters' checks and notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The Type Unit of a SaleEventTimeBillingLine
    /// </summary>
    [Serializable]
    public class SaleEventTimeBillingLine : SaleEventFinancialLine, ISAPISaleEventTimeBillingLine, ITimeBillingLine
    {
        #region Backing Fields.
        /// <summary>
        /// Null until a value is set, though OnCreated sets it to zero. Reverse and the interface
        /// getters fail when it is null.
        /// </summary>
        private decimal? _UnitCount;
        private string _UnitOfMeasure;
        private decimal? _UnitAmount;
        private decimal? _UnitAmountForeign;
        private int? _ActivityId;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;
        /// <summary>
        /// Excluded from serialization, so it is null after deserialization until the lazy loader
        /// fills it again.
        /// </summary>
        [NonSerialized] private Activity _Activity;
        /// <summary>
        /// Both wrappers are excluded from serialization and are recreated by OnDeserialized, the
        /// constructors and the explicit UnitAmount getter.
        /// </summary>
        [NonSerialized] private IMutableAmount _costOfSalesAmount;
        [NonSerialized] private IMutableAmount _unitAmount;

        #endregion

        /// <summary>
        /// Matches the _Type value that the parameterless constructor assigns.
        /// </summary>
        [NonSerialized] public static int SaleEventTimeBillingLine_TypeId = 18;

        #region Extensions.

        /// <summary>
        /// Zero is assigned through the setters, so notifications and change detection run for each
        /// value. UnitAmount must be non-null before the unit wrapper is read, because its getter
        /// calls UnitAmount.Value.
        /// </summary>
        private void OnCreated()
        {
            UnitCount = new decimal();
            UnitAmount = new decimal();
            Amount = new decimal();
            InitializeUnitAmount();
            InitializeCostOfSalesAmount();
        }

        #endregion

        #region Constructors.

        /// <summary>
        /// Instantiates a new instance of the Type Unit of a SaleEventTimeBillingLine class.
        /// </summary>
        public SaleEventTimeBillingLine()
        {
            #region Backing Fields.

            _Activity = null;

            #endregion

            // _Type is set before OnCreated, so the defaults are applied to a line that already
            // carries its type id.
            _Type = 18;
            OnCreated();
        }

        /// <summary>
        /// Instantiates a new instance of the Type Unit of a SaleEventTimeBillingLine class with lazy loading support.
        /// </summary>
        public SaleEventTimeBillingLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // The chained parameterless constructor has already run OnCreated by this point. These
            // two are used only when the Activity getter reads the navigation.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Public Properties.

        /// <summary>
        /// Gets or sets the UnitCount.
        /// </summary>
        [Column("UnitCount")]
        [Mapped]
        public decimal? UnitCount
        {
            get => _UnitCount;
            set
            {
                // Assigning the current value, including null to null, raises no notifications.
                if (_UnitCount != value)
                {
                    if (value != null)
                        try
                        {
                            // The conversion result is discarded; the call only serves as a range
                            // check. Precision 19 with scale 6 leaves 13 integer digits, so
                            // 1234567890123.5 passes while 12345678901234 is rejected.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            // The exception is thrown before the assignment, so a rejected value
                            // leaves the field and its change tracking untouched.
                            throw new HuxleyDataException(
                                ExceptionCodes.DATABASE_UPDATE_EXCEPTION_DECIMAL_OUT_OF_RANGE,
                                e);
                        }

                    // Changing is raised before the field is written and changed after it, then
                    // change detection is forced, so listeners see the old value first.
                    SendPropertyChanging();

                    _UnitCount = value;

                    SendPropertyChanged("UnitCount");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnitOfMeasure.
        /// </summary>
        [Column("UnitOfMeasure")]
        [Mapped]
        [StringLength(5)]
        public string UnitOfMeasure
        {
            get => _UnitOfMeasure;
            set
            {
                // The string is compared by value. The StringLength(5) attribute is not checked in
                // this setter.
                if (_UnitOfMeasure != value)
                {
                    SendPropertyChanging();

                    _UnitOfMeasure = value;

                    SendPropertyChanged("UnitOfMeasure");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnitAmount.
        /// </summary>
        [Column("UnitAmount")]
        [Mapped]
        public decimal? UnitAmount
        {
            get => _UnitAmount;
            set
            {
                if (_UnitAmount != value)
                {
                    if (value != null)
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.DATABASE_UPDATE_EXCEPTION_DECIMAL_OUT_OF_RANGE,
                                e);
                        }

                    SendPropertyChanging();

                    _UnitAmount = value;

                    SendPropertyChanged("UnitAmount");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnitAmountForeign.
        /// </summary>
        [Column("UnitAmountForeign")]
        [Mapped]
        public decimal? UnitAmountForeign
        {
            get => _UnitAmountForeign;
            set
            {
                if (_UnitAmountForeign != value)
                {
                    if (value != null)
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.DATABASE_UPDATE_EXCEPTION_DECIMAL_OUT_OF_RANGE,
                                e);
                        }

                    SendPropertyChanging();

                    _UnitAmountForeign = value;

                    SendPropertyChanged("UnitAmountForeign");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ActivityId.
        /// </summary>
        [Column("ActivityId")]
        [Mapped]
        public int? ActivityId
        {
            get => _ActivityId;
            set
            {
                if (_ActivityId != value)
                {
                    SendPropertyChanging();

                    _ActivityId = value;

                    SendPropertyChanged("ActivityId");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnitAmountInclusive.
        /// </summary>
        [Column("UnitAmountInclusive")]
        [Mapped]
        public decimal? UnitAmountInclusive
        {
            get => _UnitAmountInclusive;
            set
            {
                if (_UnitAmountInclusive != value)
                {
                    if (value != null)
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.DATABASE_UPDATE_EXCEPTION_DECIMAL_OUT_OF_RANGE,
                                e);
                        }

                    SendPropertyChanging();

                    _UnitAmountInclusive = value;

                    SendPropertyChanged("UnitAmountInclusive");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the UnitAmountInclusiveForeign.
        /// </summary>
        [Column("UnitAmountInclusiveForeign")]
        [Mapped]
        public decimal? UnitAmountInclusiveForeign
        {
            get => _UnitAmountInclusiveForeign;
            set
            {
                if (_UnitAmountInclusiveForeign != value)
                {
                    if (value != null)
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(
                                ExceptionCodes.DATABASE_UPDATE_EXCEPTION_DECIMAL_OUT_OF_RANGE,
                                e);
                        }

                    SendPropertyChanging();

                    _UnitAmountInclusiveForeign = value;

                    SendPropertyChanged("UnitAmountInclusiveForeign");

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region Public Navigational Properties.

        #region Parents.

        /// <summary>
        /// Gets or sets the Activity.
        /// </summary>
        [Mapped]
        private Activity Activity
        {
            // Each read asks the lazy loader to load the navigation and then passes the current
            // value to the load invoker, so repeated reads repeat both calls.
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, "Activity");
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_Activity);
                return _Activity;
            }

            set
            {
                if (_Activity != value)
                {
                    SendPropertyChanging();

                    _Activity = value;

                    SendPropertyChanged("Activity");

                    // ActivityId is synced through its backing field, so no ActivityId
                    // notifications are raised here. Setting the activity to null clears the id.
                    _ActivityId = value != null
                        ? ((IEntityServices) value).RealId
                        : null;

                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #endregion

        #region ICloneable Members.

        /// <summary>
        /// Initializes another instance of the SaleEventTimeBillingLine class with the values from an existing instance.
        /// </summary>
        /// <param name="other">The SaleEventTimeBillingLine instance from which to copy the values from.</param>
        protected SaleEventTimeBillingLine(SaleEventTimeBillingLine other) : this()
        {
            // CostOfSales has no mapping attribute and is assigned explicitly after Copy. The
            // wrapper is then rebuilt for the new instance.
            Copy(other);

            CostOfSales = other.CostOfSales;
            InitializeCostOfSalesAmount();
        }

        /// <summary>
        /// Returns an ISAPISaleEventLineBase that is a clone of this instance.
        /// </summary>
        /// <returns>A clone of the SaleEventTimeBillingLine instance.</returns>
        public override ISAPISaleEventLineBase Clone()
        {
            return new SaleEventTimeBillingLine(this);
        }

        /// <summary>
        /// Reverses the signs of all the monetary values.
        /// </summary>
        public override void Reverse()
        {
            // The base amounts are reversed first, so if UnitCount is null the exception comes
            // after those changes have already been applied. A count of 3 becomes -3; the unit
            // amounts are left unchanged here.
            base.Reverse();
            if (UnitCount != null)
                UnitCount = -UnitCount.Value;
            else
                throw new HuxleyDataException(ExceptionCodes.INTERNAL_ERROR,
                    "UnitCount should not be null");
        }

        #endregion

        /// <summary>
        /// A plain property with no mapping, range check or notifications. It is kept in memory
        /// only, and the copy constructor carries it over.
        /// </summary>
        public decimal CostOfSales { get; set; }

        /// <summary>
        /// A null count is reported as an application exception rather than read as zero.
        /// </summary>
        decimal IVoucherTimeBillingLine.UnitCount
        {
            get
            {
                if (UnitCount != null)
                    return UnitCount.Value;
                throw new HuxleyApplicationException(ExceptionCodes.INTERNAL_ERROR,
                    GetType() + ": IVoucherTimeBillingLine.UnitCount Property");
            }
            set => UnitCount = value;
        }

        /// <summary>
        /// A new wrapper is built on every read. Its Value getter throws when UnitAmount is null,
        /// because it reads UnitAmount.Value.
        /// </summary>
        IMutableAmount IVoucherTimeBillingLine.UnitAmount
        {
            get
            {
                InitializeUnitAmount();
                return _unitAmount;
            }
        }


        #region Write-Down

        /// <summary>
        /// Passes through to the mapped property, so notifications and change detection apply to
        /// writes.
        /// </summary>
        int? IVoucherTimeBillingLine.ActivityId
        {
            get => ActivityId;
            set => ActivityId = value;
        }

        #endregion

        /// <summary>
        /// Gets or sets the UnitAmount.
        /// </summary>
        decimal ITimeBillingLine.UnitAmount
        {
            // Reads and writes go through the voucher wrapper, which reaches the UnitAmount
            // property. Writes are therefore range-checked, and reads fail when the amount is
            // null.
            get => ((IVoucherTimeBillingLine) this).UnitAmount.Value;
            set => ((IVoucherTimeBillingLine) this).UnitAmount.Value = value;
        }

        decimal ITimeBillingLine.CostOfSales
        {
            get => CostOfSales;
            set => CostOfSales = value;
        }

        decimal ITimeBillingLine.UnitCount
        {
            // Unlike the voucher version, a null count throws InvalidOperationException from
            // Nullable.Value instead of a Huxley exception.
            get => UnitCount.Value;
            set => UnitCount = value;
        }

        decimal ITimeBillingLine.UnitAmountForeign
        {
            // A null foreign amount reads as zero, but the setter always stores a non-null value.
            // So reading and writing back turns null into 0.
            get => UnitAmountForeign ?? decimal.Zero;
            set => UnitAmountForeign = value;
        }

        private void InitializeCostOfSalesAmount()
        {
            // The delegates capture this instance and use the property, so writes through the
            // wrapper change CostOfSales directly.
            _costOfSalesAmount = new MutableAmount(delegate { return CostOfSales; },
                delegate(decimal _v) { CostOfSales = _v; });
        }

        private void InitializeUnitAmount()
        {
            // Writes go through the UnitAmount setter and get its range check and notifications;
            // reads require a non-null UnitAmount.
            _unitAmount = new MutableAmount(delegate { return UnitAmount.Value; },
                delegate(decimal _v) { UnitAmount = _v; });
        }

        /// <summary>
        /// Runs after deserialization has restored the serialized fields, replacing the wrappers
        /// that were excluded from the stream.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            InitializeCostOfSalesAmount();
            InitializeUnitAmount();
        }

        /// <summary>
        /// Members of the source are bound at runtime, so a missing member or a value that cannot
        /// convert to the field type fails only when the line runs. The fields are written
        /// directly, which skips range checks, notifications and change detection, and only the id
        /// of the activity is set.
        /// </summary>
        internal static SaleEventTimeBillingLine CreateFromDynamic(dynamic businessEventLine,
            TaxTransaction taxTransaction)
        {
            // The zero defaults from OnCreated are then overwritten, including with null wherever
            // the source holds null.
            var ret = new SaleEventTimeBillingLine();

            SaleEventFinancialLine.CreateFromDynamic(ret, businessEventLine, taxTransaction);

            ret._ActivityId = businessEventLine.ActivityId;
            ret._UnitAmount = businessEventLine.UnitAmount;
            ret._UnitAmountForeign = businessEventLine.UnitAmountForeign;
            ret._UnitAmountInclusive = businessEventLine.UnitAmountInclusive;
            ret._UnitAmountInclusiveForeign = businessEventLine.UnitAmountInclusiveForeign;
            ret._UnitCount = businessEventLine.UnitCount;
            ret._UnitOfMeasure = businessEventLine.UnitOfMeasure;

            return ret;
        }
    }
}
