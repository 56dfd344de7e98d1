/*
 * Defines a purchase event line entity that adds unit quantity, unit price, foreign and
 * tax-inclusive unit price, and percent discount columns on top of the inherited financial line.
 * Each numeric setter rejects values that do not fit DECIMAL(19,6) before it changes anything. It
 * then raises a changing notice, stores the value, raises a changed notice and forces change
 * detection, so tracked entities see every edit. Instances come from the parameterless
 * constructor, from the lazy-loading constructor, from Clone, or from CreateFromDynamic, which
 * fills the backing fields directly without validation or notifications.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable]
    public class PurchaseEventLine : PurchaseEventFinancialLine, ISAPIPurchaseEventLine
    {
        /// <summary>
        /// Holds the same value that every constructor writes into the inherited _Type field. It is
        /// a mutable static, so changing it does not alter what the constructor assigns.
        /// </summary>
        [NonSerialized]
        public static int PurchaseEventLine_TypeId = 11;

        private decimal? _UnitCount;
        private string _UnitOfMeasure;
        private decimal? _UnitAmount;
        private decimal? _UnitAmountForeign;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;
        private decimal? _PercentDiscount;

        /// <summary>
        /// Every other constructor chains here, so each instance, including clones and loaded rows,
        /// starts with _Type set to 11.
        /// </summary>
        public PurchaseEventLine()
        {
            this._Type = 11;
        }

        /// <summary>
        /// Has the shape EF Core can call to inject an ILazyLoader. It chains to the parameterless
        /// constructor first, so the type id is set before the loaders are stored for inherited
        /// navigation loading.
        /// </summary>
        public PurchaseEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }


        /// <summary>
        /// Gets or sets the count of units. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get { return this._UnitCount; }

            set
            {
                // Lifted nullable comparison: assigning the current value, including null over
                // null, raises no notifications and skips validation entirely.
                if (this._UnitCount != value)
                {
                    // Null is always accepted and only non-null values are range-checked.
                    if (value != null)
                    {
                        try
                        {
                            // The converted result is discarded, so this is only a fit check.
                            // DECIMAL(19,6) leaves 13 digits before the point; for example
                            // 10,000,000,000,000 (14 digits) makes this throw.
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            // The check runs before SendPropertyChanging, so a rejected value
                            // leaves the field unchanged and raises no notification.
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
                        }
                    }

                    // Raised while the field still holds the old value; the changed notice follows
                    // the assignment, and change detection is forced last so it sees the new
                    // value.
                    this.SendPropertyChanging();
                    this._UnitCount = value;
                    this.SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure. The type of this value is NVARCHAR(5).
        /// </summary>
        [Mapped]
        [StringLength(5)]
        [Column("UnitOfMeasure")]
        public string UnitOfMeasure
        {
            get { return this._UnitOfMeasure; }

            set
            {
                // Reference-and-content string comparison; the five-character limit comes only
                // from the StringLength attribute and is not enforced in this setter.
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
        /// Gets or sets the unit amount. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("UnitAmount")]
        public decimal? UnitAmount
        {
            get { return this._UnitAmount; }

            set
            {
                // Same guard, fit check and notify sequence as UnitCount, applied to the unit
                // amount.
                if (this._UnitAmount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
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
        /// Gets or sets the unit amount in foreign currency. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get { return this._UnitAmountForeign; }

            set
            {
                // Same sequence as UnitAmount; the foreign value is stored independently and is
                // not derived from UnitAmount here.
                if (this._UnitAmountForeign != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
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
        /// Gets or sets the unit amount inclusive. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("UnitAmountInclusive")]
        public decimal? UnitAmountInclusive
        {
            get { return this._UnitAmountInclusive; }

            set
            {
                // Same sequence; nothing here keeps this value consistent with UnitAmount.
                if (this._UnitAmountInclusive != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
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
        /// Gets or sets the unit amount inclusive in foreign currency. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("UnitAmountInclusiveForeign")]
        public decimal? UnitAmountInclusiveForeign
        {
            get { return this._UnitAmountInclusiveForeign; }

            set
            {
                // Same sequence for the foreign inclusive amount.
                if (this._UnitAmountInclusiveForeign != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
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
        /// Gets or sets the percentage discount. The type of this value is DECIMAL(19,6).
        /// </summary>
        [Mapped]
        [Column("PercentDiscount")]
        public decimal? PercentDiscount
        {
            get { return this._PercentDiscount; }

            set
            {
                // Checked only against DECIMAL(19,6), so any value with at most 13 integer digits
                // is accepted, including negatives and values above 100.
                if (this._PercentDiscount != value)
                {
                    if (value != null)
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.UNITCOUNT_PRECISION_TOO_HIGH, ex);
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
        /// Copy constructor used by Clone. It chains to this() so the type id is set, then the
        /// inherited Copy transfers state from the source line.
        /// </summary>
        protected PurchaseEventLine(PurchaseEventLine other) : this()
        {
            this.Copy(other);
        }

        /// <summary>
        /// Returns a separate PurchaseEventLine built by the copy constructor, so the clone carries
        /// this subtype's type id.
        /// </summary>
        public override ISAPIPurchaseEventLineBase Clone()
        {
            return new PurchaseEventLine(this);
        }

        /// <summary>
        /// The inherited reversal runs first. Only UnitCount is then negated, through its setter,
        /// so validation and notifications apply; for example 3 becomes -3, and null stays null.
        /// The unit amounts and discount keep their sign.
        /// </summary>
        public override void Reverse()
        {
            base.Reverse();

            if (this.UnitCount.HasValue)
            {
                this.UnitCount = -this.UnitCount.Value;
            }
        }

        /// <summary>
        /// Builds a line from a runtime-bound object by reading members with the same names as
        /// these properties. The members are bound when each line runs, and their values are
        /// converted to the field types at that point.
        /// </summary>
        internal static PurchaseEventLine CreateFromDynamic(dynamic businessEventLine, TaxTransaction taxTransaction)
        {
            var purchaseEventLine = new PurchaseEventLine();

            purchaseEventLine._RecordID = businessEventLine.RecordID;
            // Assigning backing fields directly skips the DECIMAL(19,6) check, the change
            // notifications and forced change detection that the property setters perform.
            purchaseEventLine._UnitCount = businessEventLine.UnitCount;
            purchaseEventLine._UnitOfMeasure = businessEventLine.UnitOfMeasure;
            purchaseEventLine._UnitAmount = businessEventLine.UnitAmount;
            purchaseEventLine._UnitAmountForeign = businessEventLine.UnitAmountForeign;
            purchaseEventLine._UnitAmountInclusive = businessEventLine.UnitAmountInclusive;
            purchaseEventLine._UnitAmountInclusiveForeign = businessEventLine.UnitAmountInclusiveForeign;
            purchaseEventLine._PercentDiscount = businessEventLine.PercentDiscount;
            // The inherited fields are filled last by the base helper, which receives the new
            // instance, the same source object and the tax transaction.
            PurchaseEventFinancialLine.CreateFromDynamic(purchaseEventLine, businessEventLine, taxTransaction);

            return purchaseEventLine;
        }
    }
}
