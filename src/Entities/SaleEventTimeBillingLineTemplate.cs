/*
 * Holds a time-billed sale event line template as a mapped entity. It adds a unit count, a unit of
 * measure, local and foreign unit amounts, an optional activity link and a cost of sales figure to
 * the financial line base. Each mapped setter ignores an unchanged value, checks decimals against
 * SQL precision, then raises changing and changed notifications and forces change detection.
 * Construction zeroes the counts and amounts and builds IMutableAmount wrappers over the live
 * properties, which deserialization rebuilds because they are not serialized. Explicit interface
 * members expose the nullable columns as plain decimals.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SaleEventTimeBillingLineTemplate :
        SaleEventFinancialLineTemplate
        , ISAPISaleEventTimeBillingLineTemplate
        , ISaleEventTimeBillingLineTemplate
    {
        decimal? _UnitCount;
        [MappedAttribute]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return this._UnitCount;
            }
            set
            {
                decimal? _UnitCount = this._UnitCount;
                decimal? _value = value;
                // A change is any difference in value or in presence, so going from null to 0
                // counts as a change even though both GetValueOrDefault calls return 0, while
                // setting 5 over 5 does nothing and raises no events.
                if ((((_UnitCount.GetValueOrDefault() == _value.GetValueOrDefault()) ? (_UnitCount.HasValue == _value.HasValue) : false ) == false))
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // The result is discarded; the call only proves the value fits
                            // precision 19 with scale 6, so too many integer digits throw before
                            // the field is touched and the old value stays.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 0x13, 6);
                        }
                        catch (Exception InnerException)
                        {
                            // Any conversion failure is reported as a SqlDecimalOverflow data
                            // exception, with the original exception kept as the inner one.
                            throw new HuxleyDataException(ExceptionCodes.SqlDecimalOverflow, InnerException);
                        }
                    }
                    // Changing is raised before the field is written and changed after it, so
                    // listeners see the old value first and then the new one; ForceDetectChanges
                    // then marks the entity as modified.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        string _UnitOfMeasure;
        [MappedAttribute]
        [Column("UnitOfMeasure")]
        [StringLength(5)]
        public string UnitOfMeasure
        {
            get
            {
                return this._UnitOfMeasure;
            }
            set
            {
                // String != compares contents ordinally, and null equals only null. The setter
                // does no length check, so the five-character StringLength limit applies only
                // where the annotation is validated.
                if (this._UnitOfMeasure != value)
                {
                    this.SendPropertyChanging();
                    this._UnitOfMeasure = value;
                    this.SendPropertyChanged("UnitOfMeasure");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        decimal? _UnitAmount;
        [MappedAttribute]
        [Column("UnitAmount")]
        public decimal? UnitAmount
        {
            get
            {
                return this._UnitAmount;
            }
            set
            {
                decimal? _UnitAmount = this._UnitAmount;
                decimal? _value = value;
                // Same presence-and-value comparison as UnitCount, so null and 0 are treated as
                // different.
                if ((((_UnitAmount.GetValueOrDefault() == _value.GetValueOrDefault()) ? (_UnitAmount.HasValue == _value.HasValue) : false ) == false))
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // Same precision 19, scale 6 check as UnitCount. An out-of-range
                            // amount throws here and is never stored.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 0x13, 6);
                        }
                        catch (Exception InnerException)
                        {
                            throw new HuxleyDataException(ExceptionCodes.SqlDecimalOverflow, InnerException);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmount = value;
                    this.SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        decimal? _UnitAmountForeign;
        [MappedAttribute]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get
            {
                return this._UnitAmountForeign;
            }
            set
            {
                decimal? _UnitAmountForeign = this._UnitAmountForeign;
                decimal? _value = value;
                // Foreign amount follows the same rules as the local one: change detection on
                // value and presence, then the range check.
                if ((((_UnitAmountForeign.GetValueOrDefault() == _value.GetValueOrDefault()) ? (_UnitAmountForeign.HasValue == _value.HasValue) : false ) == false))
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 0x13, 6);
                        }
                        catch (Exception InnerException)
                        {
                            throw new HuxleyDataException(ExceptionCodes.SqlDecimalOverflow, InnerException);
                        }
                    }
                    this.SendPropertyChanging();
                    this._UnitAmountForeign = value;
                    this.SendPropertyChanged("UnitAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

#pragma warning disable 0169

        int? _ActivityId;
        [MappedAttribute]
        [Column("ActivityId")]
        public int? ActivityId
        {
            get
            {
                return this._ActivityId;
            }
            set
            {
                int? _ActivityId = this._ActivityId;
                int? _value = value;
                // An int needs no SQL precision check, so only the change test guards the
                // notifications.
                if ((((_ActivityId.GetValueOrDefault() == _value.GetValueOrDefault()) ? (_ActivityId.HasValue == _value.HasValue) : false) == false)
                )
                {
                    this.SendPropertyChanging();
                    this._ActivityId = value;
                    this.SendPropertyChanged("ActivityId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

#pragma warning restore 0169

        [NonSerialized]
        Activity _Activity;
        [MappedAttribute]
        Activity Activity
        {
            get
            {
                // The lazy loader fills the navigation on first read, then the load invoker is
                // handed the loaded value before it is returned; either step is skipped when its
                // service is null.
                this._LazyLoader?.Load(this, "Activity");
                this._LoadInvoker?.Invoke(this._Activity);
                return this._Activity;
            }
            set
            {
                // The object cast forces a reference comparison, so assigning a different instance
                // that represents the same activity still counts as a change.
                if ((object)_Activity != value)
                {
                    this.SendPropertyChanging();
                    this._Activity = value;
                    this.SendPropertyChanged("Activity");
                    if ((value != null))
                    {
                        // The backing id is written directly rather than through ActivityId, so no
                        // separate ActivityId notification is raised; clearing the activity also
                        // clears the id.
                        this._ActivityId = new int?(((IEntityServices)value).RealId);
                    }
                    else
                    {
                        this._ActivityId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// These wrappers hold delegates bound to this instance, so they are excluded from
        /// serialization and rebuilt in OnDeserialized.
        /// </summary>
        [NonSerialized]
        IMutableAmount _unitCountAmount;

        [NonSerialized]
        IMutableAmount _unitAmount;

        [NonSerialized]
        IMutableAmount _costOfSalesAmount;

        /// <summary>
        /// The setters run here, so creating an instance already raises change notifications. Zero
        /// values come first because the wrappers' getters read UnitCount.Value and
        /// UnitAmount.Value.
        /// </summary>
        private void OnCreated()
        {
            UnitCount = 0M;
            UnitAmount = 0M;
            Amount = 0M;
            this.InitializeUnitCostAmount();
            this.InitializeUnitAmount();
            this.InitializeCostOfSalesAmount();
        }

        public SaleEventTimeBillingLineTemplate() : base()
        {
            this._Activity = null;
            // This type code equals SaleEventTimeBillingLineTemplate_TypeId below.
            this._Type = 18;
            OnCreated();
        }

        /// <summary>
        /// Chains to the default constructor, so OnCreated runs before the lazy loader and load
        /// invoker are set.
        /// </summary>
        public SaleEventTimeBillingLineTemplate(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Defaults and wrappers are set up first, then Copy(other) is applied on top of them.
        /// </summary>
        protected SaleEventTimeBillingLineTemplate(SaleEventTimeBillingLineTemplate other)
        : this()
        {
            this.Copy(other);
        }

        private void InitializeCostOfSalesAmount()
        {
            // Reads and writes go straight to CostOfSales, so a change through the wrapper is seen
            // on the property at once.
            this._costOfSalesAmount = new MutableAmount(
                delegate
                {
                    return this.CostOfSales;
                },
                delegate(decimal _v)
                {
                    this.CostOfSales = _v;
                }
            );
        }

        private void InitializeUnitAmount()
        {
            this._unitAmount = new MutableAmount(
                delegate
                {
                    // Value throws InvalidOperationException if UnitAmount has been set to null,
                    // so reading through the wrapper requires a present amount.
                    return this.UnitAmount.Value;
                },
                delegate(decimal _v)
                {
                    this.UnitAmount = _v;
                }
            );
        }

        private void InitializeUnitCostAmount()
        {
            this._unitCountAmount = new MutableAmount(
                delegate
                {
                    // Same rule for UnitCount: reading through the wrapper fails while the count
                    // is null.
                    return this.UnitCount.Value;
                },
                delegate(decimal _v)
                {
                    this.UnitCount = _v;
                }
            );
        }

        /// <summary>
        /// Clones through the copy constructor, so the copy gets its own wrappers bound to itself
        /// rather than to the source.
        /// </summary>
        public override ISAPISaleEventLineTemplateBase Clone()
        {
            return new SaleEventTimeBillingLineTemplate(this);
        }

        /// <summary>
        /// Runs after binary deserialization, when the non-serialized wrapper fields are null. It
        /// rebuilds all three wrappers before they are used.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext streamingContext)
        {
            this.InitializeCostOfSalesAmount();
            this.InitializeUnitAmount();
            this.InitializeUnitCostAmount();
        }


        /// <summary>
        /// A plain auto-property with no mapping attributes. Setting it raises no change
        /// notifications and forces no change detection, unlike the mapped properties above.
        /// </summary>
        public decimal CostOfSales { get; set; }

        decimal ITimeBillingLine.UnitCount
        {
            get
            {
                // A missing count is reported as an ArgumentNull data exception rather than being
                // read as zero.
                bool hasValue = this.UnitCount.HasValue;
                decimal result;
                if (hasValue)
                {
                    result = this.UnitCount.Value;
                }
                else
                {
                    throw new HuxleyDataException(ExceptionCodes.ArgumentNull, "ITimeBillingLine UnitCount should not be null");
                }
                return result;
            }
            set
            {
                this.UnitCount = value;
            }
        }

        decimal ITimeBillingLine.UnitAmount
        {
            get
            {
                bool hasValue = this.UnitAmount.HasValue;
                decimal result;
                if (hasValue)
                {
                    result = this.UnitAmount.Value;
                }
                else
                {
                    throw new HuxleyDataException(ExceptionCodes.ArgumentNull, "ITimeBillingLine UnitAmount should not be null");
                }
                return result;
            }
            set
            {
                this.UnitAmount = value;
            }
        }

        decimal ITimeBillingLine.UnitAmountForeign
        {
            get
            {
                // Unlike the unit count and unit amount, a missing foreign amount is read as 0
                // instead of throwing.
                return this.UnitAmountForeign.GetValueOrDefault(0M);
            }
            set
            {
                this.UnitAmountForeign = value;
            }
        }

        decimal ITimeBillingLine.CostOfSales
        {
            get
            {
                return this.CostOfSales;
            }
            set
            {
                this.CostOfSales = value;
            }
        }

        decimal ISaleEventTimeBillingLineTemplate.UnitCount
        {
            get
            {
                bool hasValue = this.UnitCount.HasValue;
                decimal result;
                if (hasValue)
                {
                    result = this.UnitCount.Value;
                }
                else
                {
                    // The error text names this interface so it can be told apart from the
                    // ITimeBillingLine failure above.
                    throw new HuxleyDataException(ExceptionCodes.ArgumentNull, "ISaleEventTimeBillingLineTemplate UnitCount should not be null");
                }
                return result;
            }
            set
            {
                this.UnitCount = value;
            }
        }

        /// <summary>
        /// Returns the shared wrapper instead of a decimal, so callers can read and write
        /// UnitAmount through it. A write goes through the property setter, with its range check
        /// and notifications.
        /// </summary>
        IMutableAmount ISaleEventTimeBillingLineTemplate.UnitAmount
        {
            get
            {
                return this._unitAmount;
            }
        }

        IMutableAmount ISaleEventTimeBillingLineTemplate.CostOfSales
        {
            get
            {
                return this._costOfSalesAmount;
            }
        }

        /// <summary>
        /// Declared with new, so it hides any member of the same name in the base class. It carries
        /// the same type code that the constructor writes into _Type.
        /// </summary>
        [NonSerialized]
        public new static int SaleEventTimeBillingLineTemplate_TypeId = 18;
    }
}
