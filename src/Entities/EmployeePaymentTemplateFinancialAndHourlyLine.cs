/*
 * Defines a template line that carries both a financial amount and hours, plus an optional start
 * and end date. It derives from the financial line, accepts type codes 6 and 13, and sets 13 on
 * new instances. Every setter skips equal values and checks the value against the range its SQL
 * column can store before raising change events, writing the field and requesting change
 * detection.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Defines the EmployeePaymentTemplateFinancialAndHourlyLine entity.
    /// </summary>
    [Serializable]
    public class EmployeePaymentTemplateFinancialAndHourlyLine : EmployeePaymentTemplateFinancialLine, ISAPIEmployeePaymentTemplateFinancialAndHourlyLine
    {
        /// <summary>
        /// Lists both type codes this class handles, while the parameterless constructor assigns
        /// only 13, so a new instance never carries 6 by itself.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> EmployeePaymentTemplateFinancialAndHourlyLine_TypeIds = new List<int>
        {
            6,
            13,
        };

        private decimal _Hours;
        /// <summary>
        /// Both dates start as null, meaning no date has been set.
        /// </summary>
        private Nullable<System.DateTime> _StartDate = null;
        private Nullable<System.DateTime> _EndDate = null;

        public EmployeePaymentTemplateFinancialAndHourlyLine()
        {
            this._Type = 13;
        }
        /// <summary>
        /// Stores the lazy loader and the load invoker after this() has set the type code to 13.
        /// </summary>
        public EmployeePaymentTemplateFinancialAndHourlyLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #region Persisted properties

        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("Hours")]
        public decimal Hours
        {
            get
            {
                return this._Hours;
            }
            set
            {
                if (this._Hours != value)
                {
                    // Checks that the hours fit a SQL decimal of precision 19 and scale 6, and
                    // discards the result. The integer part may hold at most 13 digits:
                    // 9999999999999 passes, while 10000000000000 needs precision 20 and fails. The
                    // failure is rethrown as a HuxleyDataException before any event fires or the
                    // field changes.
                    try
                    {
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ErrDBDataType_DecimalException, ex);
                    }
                    this.SendPropertyChanging();
                    this._Hours = value;
                    this.SendPropertyChanged("Hours");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("StartDate", TypeName = "datetime")]
        public Nullable<System.DateTime> StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                if (this._StartDate != value)
                {
                    // Null skips the range check and is stored as is. A value must lie within the
                    // SQL datetime range, which runs from the start of 1753 to the end of 9999, so
                    // DateTime.MinValue is rejected before any event fires.
                    if (value.HasValue)
                    {
                        if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ErrDBDataType_DecimalException, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._StartDate = value;
                    this.SendPropertyChanged("StartDate");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        [MappedAttribute]
        [System.ComponentModel.DataAnnotations.Schema.Column("EndDate", TypeName = "datetime")]
        public Nullable<System.DateTime> EndDate
        {
            get
            {
                return this._EndDate;
            }
            set
            {
                if (this._EndDate != value)
                {
                    // Uses the same rule as StartDate: null passes, and a value outside the SQL
                    // datetime range throws before the field or its events change. No check
                    // compares EndDate with StartDate.
                    if (value.HasValue)
                    {
                        if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.ErrDBDataType_DecimalException, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._EndDate = value;
                    this.SendPropertyChanged("EndDate");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion
    }
}
