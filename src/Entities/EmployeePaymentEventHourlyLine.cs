/*
 * Payment line for hours, tagged with type code 12 by its constructor and built on
 * EmployeePaymentEventLineBase, which supplies the services, events and _Type. Hours must fit SQL
 * decimal(19,6), and StartDate and EndDate must fall within the SQL datetime range; every setter
 * follows the same skip-if-unchanged, notify, store, notify and detect-changes sequence. Reverse
 * flips the sign of Hours through its setter.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
    using VALNEVIK.Huxley.API;
    using Huxley.Utilities.Context;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// Metadata: Entity .
    /// </summary>
    /// <remarks>
    /// TransientToDB:Yes
    /// </remarks>
    [Serializable]
    public class EmployeePaymentEventHourlyLine : EmployeePaymentEventLineBase, ISAPIEmployeePaymentEventHourlyLine
    {
        /// <summary>
        /// Non-nullable, so unlike Amount in the allocation entity every new value goes through the
        /// precision check.
        /// </summary>
        private decimal _Hours;

        private DateTime? _StartDate;

        private DateTime? _EndDate;

        public EmployeePaymentEventHourlyLine()
        {
            // 12 is one of the two codes listed in EmployeePaymentEventHourlyLine_TypeIds below.
            _Type = 12;
        }

        public EmployeePaymentEventHourlyLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            // Only the loader and invoker are set; the change-detection service stays null until
            // SetServices fills it.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Metadata: Property Hours.
        /// </summary>
        [Mapped]
        [Column("Hours")]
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
                    try
                    {
                        // The conversion result is discarded; the call only throws when the value
                        // needs more than 13 digits before the decimal point.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(
                            new System.Data.SqlTypes.SqlDecimal(value),
                            19,
                            6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.I10012, ex);
                    }

                    this.SendPropertyChanging();
                    this._Hours = value;
                    this.SendPropertyChanged("Hours");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Property StartDate.
        /// </summary>
        [Mapped]
        [Column("StartDate", TypeName = "datetime")]
        public DateTime? StartDate
        {
            get
            {
                return this._StartDate;
            }

            set
            {
                if (this._StartDate != value)
                {
                    if (value.HasValue)
                    {
                        // SQL datetime has a narrower range than DateTime, so values such as
                        // default(DateTime) fall below SqlDateTime.MinValue and are rejected here
                        // instead of failing later in the database.
                        if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue 
                        || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            // The rejected value travels with the exception, and nothing is stored
                            // or raised.
                            throw new HuxleyDataException(ExceptionCodes.I10012, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._StartDate = value;
                    this.SendPropertyChanged("StartDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Metadata: Property EndDate.
        /// </summary>
        [Mapped]
        [Column("EndDate", TypeName = "datetime")]
        public DateTime? EndDate
        {
            get
            {
                return this._EndDate;
            }

            set
            {
                if (this._EndDate != value)
                {
                    if (value.HasValue)
                    {
                        // Checked on its own, with the same range test as StartDate and no
                        // comparison between the two dates.
                        if (value.Value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue
                        || value.Value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.I10012, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._EndDate = value;
                    this.SendPropertyChanged("EndDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Type codes grouped as hourly lines: 4 and 12; the constructor of this class sets 12.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> EmployeePaymentEventHourlyLine_TypeIds = new List<int>() { 4, 12 };

        public override void Reverse()
        {
            // Goes through the setter, so validation, events and change detection apply; 7.5
            // becomes -7.5, while 0 stays 0 and is skipped as unchanged.
            this.Hours = -this.Hours;
        }
    }
}
