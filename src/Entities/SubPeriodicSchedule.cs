/*
 * Adds a sub-period layer to PeriodicSchedule: a frequency, a count and an optional next-due time.
 * Each is stored as a mapped column with the same change-notification and change-detection
 * pattern. The constructors stamp the inherited type code with ScheduleType.SubPeriodicSchedule,
 * and Clone builds a fresh copy through the copy constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class SubPeriodicSchedule : PeriodicSchedule, ISAPISubPeriodicSchedule
    {
        /// <summary>
        /// Holds the same value the constructor writes into _Type, available without an instance.
        /// </summary>
        [NonSerialized]
        public static int SubPeriodicSchedule_TypeId = (int)ScheduleType.SubPeriodicSchedule;

        #region Constructors

        public SubPeriodicSchedule()
        {
            _Type = (int)ScheduleType.SubPeriodicSchedule;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the type code is set before the
        /// loaders are stored.
        /// </summary>
        public SubPeriodicSchedule(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion


        #region Mapped Properties

        #region SubPeriodFrequency property
        int _SubPeriodFrequency;

        [Column("SubPeriodFrequency")]
        [MappedAttribute]
        public int SubPeriodFrequency
        {
            get { return this._SubPeriodFrequency; }
            set
            {
                if (this._SubPeriodFrequency != value)
            {
                    this.SendPropertyChanging();
                    this._SubPeriodFrequency = value;
                    this.SendPropertyChanged("SubPeriodFrequency");
                    ((IEntityServices)this).ForceDetectChanges();
            }
        }
        }
        #endregion

        #region SubPeriod property
        int _SubPeriod;

        [Column("SubPeriod")]
        [MappedAttribute]
        public int SubPeriod
        {
            get { return this._SubPeriod; }
            set
        {
                if (this._SubPeriod != value)
            {
                    this.SendPropertyChanging();
                    this._SubPeriod = value;
                    this.SendPropertyChanged("SubPeriod");
                    ((IEntityServices)this).ForceDetectChanges();
        }
        }
        }
        #endregion

        #region SubPeriodNextDue property
        Nullable<DateTime> _SubPeriodNextDue;

        [Column("SubPeriodNextDue", TypeName = "datetime")]
        [MappedAttribute]
        public Nullable<DateTime> SubPeriodNextDue
        {
            get { return this._SubPeriodNextDue; }
            set
            {
                if (this._SubPeriodNextDue != value)
            {
                // Null is accepted as is. A value outside the range SqlDateTime can hold, such as
                // DateTime.MinValue, throws before any event fires, so the stored value stays
                // unchanged.
                if (value.HasValue)
                {
                    if (value.Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value.Value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                        throw new HuxleyDataException(ExceptionCodes.DataValidation_Invalid_Date, "Invalid Date", value);
                }

                    this.SendPropertyChanging();
                    this._SubPeriodNextDue = value;
                    this.SendPropertyChanged("SubPeriodNextDue");
                    ((IEntityServices)this).ForceDetectChanges();
            }
        }
        }
        #endregion

        #endregion

        #region CopyMethods

        /// <summary>
        /// Chains to the parameterless constructor, then lets Copy take over the other schedule's
        /// values.
        /// </summary>
        public SubPeriodicSchedule(SubPeriodicSchedule other)
            : this()
        {
            Copy(other);
        }

        public ISAPISubPeriodicSchedule Clone()
        {
            return new SubPeriodicSchedule(this);
        }

        #endregion CopyMethods

        #region ISubPeriodicSchedule Members

        /// <summary>
        /// Casts between the stored int and ScheduleFrequency; an int with no matching enum member
        /// passes through unchecked in both directions.
        /// </summary>
        ScheduleFrequency ISubPeriodicSchedule.SubPeriodFrequency { get { return (ScheduleFrequency)SubPeriodFrequency; } set { SubPeriodFrequency = (int)value; } }

        #endregion

        #region Mapped Property Redirects
        /// <summary>
        /// Alias of SubPeriod: both names read and write the same field, so setting this property
        /// raises the "SubPeriod" notification.
        /// </summary>
        [MapPropertyFrom("SubPeriod")]
        public int AdvancedDaysReminder { get { return SubPeriod; } set { SubPeriod = value; } }
        #endregion
    }
}
