/*
 * An entity for one line of a draft sale event: a unit count, a unit of measure, four unit amounts
 * and a percent discount, on top of the fields it inherits. Instances are built from a dynamic
 * record by CreateFromDynamic, by the public constructors, or copied through Clone. Each decimal
 * setter first checks that the value fits SQL precision 19, scale 6. Every setter raises changing
 * and changed notifications and then calls ForceDetectChanges, but only when the value actually
 * differs. Reverse relies on the base reversal and then also negates the unit count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    ///     Represents a specific entry on a Draft SaleEvent. <see href="xref:Services.Entities.DraftSaleEventLine" />
    /// </summary>
    [Serializable]
    public class DraftSaleEventLine : DraftSaleEventFinancialLine, ISAPIDraftSaleEventLine
    {
        /// <summary>
        /// Backing fields for the mapped properties below. CreateFromDynamic writes them directly,
        /// so values loaded that way skip the setters' range check and change notifications.
        /// </summary>
        private decimal? _UnitCount;
        private string _UnitOfMeasure;
        private decimal? _UnitAmount;
        private decimal? _UnitAmountForeign;
        private decimal? _UnitAmountInclusive;
        private decimal? _UnitAmountInclusiveForeign;
        private decimal? _PercentDiscount;

        #region Internal Constructors
        /// <summary>
        /// Builds a line from a runtime-bound record. Every member access is resolved only when
        /// this runs, so a misspelt or missing member fails here rather than at compile time.
        /// </summary>
        internal static DraftSaleEventLine CreateFromDynamic(dynamic draftEntityLine)
        {
            var draftSaleEventLine = new DraftSaleEventLine
            {
                _RecordID = draftEntityLine.RecordID,

                _UnitOfMeasure = draftEntityLine.UnitOfMeasure,
                _UnitCount = draftEntityLine.UnitCount,
                _UnitAmount = draftEntityLine.UnitAmount,
                _UnitAmountForeign = draftEntityLine.UnitAmountForeign,
                _UnitAmountInclusive = draftEntityLine.UnitAmountInclusive,
                _UnitAmountInclusiveForeign = draftEntityLine.UnitAmountInclusiveForeign,
                _PercentDiscount = draftEntityLine.PercentDiscount
            };
            // Runs after this type's own fields are set, handing the same instance and record to
            // the base-level loader so it can fill the fields declared above this type.
            DraftSaleEventLineBase.CreateFromDynamic(draftSaleEventLine, draftEntityLine);
            return draftSaleEventLine;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the type code is set before Copy transfers
        /// state from the other line.
        /// </summary>
        protected DraftSaleEventLine(DraftSaleEventLine other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Creates an independent instance through the copy constructor and returns it as the base
        /// interface type expected by callers of Clone.
        /// </summary>
        public override ISAPIDraftSaleEventLineBase Clone()
        {
            return new DraftSaleEventLine(this);
        }

        /// <summary>
        /// Runs the base reversal first, then flips the sign of the unit count. A count of 3
        /// becomes -3, and a null count stays null.
        /// </summary>
        public override void Reverse()
        {
            base.Reverse();

            if (UnitCount.HasValue)
            {
                // Goes through the setter, so the precision check and change notifications run.
                // Negating a value that already fits precision 19, scale 6 cannot overflow.
                UnitCount = -UnitCount.Value;
            }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Stamps the business-object type code. Every other constructor chains here, so all
        /// instances carry it.
        /// </summary>
        public DraftSaleEventLine()
        {
            _Type = (short)BusinessObjectType.DraftSaleEventLine;
        }

        /// <summary>
        /// Takes EF Core's lazy loader and the load invoker and stores them in inherited fields, so
        /// related data can be loaded on demand.
        /// </summary>
        public DraftSaleEventLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion
        #region Mapped Properties

        /// <summary>
        /// Number of units on the line. It is the only value Reverse negates.
        /// </summary>
        [Mapped]
        [Column("UnitCount")]
        public decimal? UnitCount
        {
            get
            {
                return _UnitCount;
            }

            set
            {
                // Assigning the value the property already holds, including null over null, does
                // nothing and raises no notification.
                if (_UnitCount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            // Only validates: the converted SqlDecimal is thrown away and the
                            // original value is stored. Precision 19 with scale 6 leaves at most
                            // 13 integer digits. For example, 12345678901234 (14 digits) cannot be
                            // represented and throws.
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            // Any failure in the conversion is rethrown as BizDecimalOverflow with
                            // the original exception kept as the inner one. The field is not
                            // changed in that case.
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
                        }
                    }
                    // Order matters: the changing notification precedes the assignment, and the
                    // changed notification and forced change detection follow it.
                    SendPropertyChanging();
                    _UnitCount = value;
                    SendPropertyChanged("UnitCount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The length limit of 5 is only an attribute. This setter performs no length or range
        /// check; it only compares, notifies and forces change detection.
        /// </summary>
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

        /// <summary>
        /// Uses the same compare, validate, notify and detect sequence as UnitCount, with the same
        /// 19,6 limit.
        /// </summary>
        [Mapped]
        [Column("UnitAmount")]
        public decimal? UnitAmount
        {
            get
            {
                return _UnitAmount;
            }

            set
            {
                if (_UnitAmount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
                        }
                    }
                    SendPropertyChanging();
                    _UnitAmount = value;
                    SendPropertyChanged("UnitAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same setter pattern and 19,6 limit as UnitAmount. Reverse does not change this value.
        /// </summary>
        [Mapped]
        [Column("UnitAmountForeign")]
        public decimal? UnitAmountForeign
        {
            get
            {
                return _UnitAmountForeign;
            }

            set
            {
                if (_UnitAmountForeign != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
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
        /// Same setter pattern and 19,6 limit. Reverse does not touch this value.
        /// </summary>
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
                    if (value.HasValue)
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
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
        /// Same setter pattern and 19,6 limit as the other unit amounts.
        /// </summary>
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
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
                        }
                    }
                    SendPropertyChanging();
                    _UnitAmountInclusiveForeign = value;
                    SendPropertyChanged("UnitAmountInclusiveForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Only the 19,6 precision limit is enforced here. This setter does not restrict the
        /// discount to any percentage range, so a negative value or one above 100 is accepted.
        /// </summary>
        [Mapped]
        [Column("PercentDiscount")]
        public decimal? PercentDiscount
        {
            get
            {
                return _PercentDiscount;
            }

            set
            {
                if (_PercentDiscount != value)
                {
                    if (value.HasValue)
                    {
                        try
                        {
                            System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value.Value), 19, 6);
                        }
                        catch (Exception e)
                        {
                            throw new HuxleyDataException(ExceptionCodes.BizDecimalOverflow, e);
                        }
                    }
                    SendPropertyChanging();
                    _PercentDiscount = value;
                    SendPropertyChanged("PercentDiscount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        #endregion

        #region Static Fields

        /// <summary>
        /// Holds the same code that the parameterless constructor stores in _Type, cast to int.
        /// </summary>
        [NonSerialized]
        public static int DraftSaleEventLine_TypeId = (int)BusinessObjectType.DraftSaleEventLine;

        #endregion
    }
}
