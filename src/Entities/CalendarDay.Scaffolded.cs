/*
 * Holds one row of the CalendarDay table, a date and a working-day flag, as an Entity Framework
 * Core entity. Every mapped setter does nothing when the value is unchanged. Otherwise it raises
 * PropertyChanging, stores the value, raises PropertyChanged and then asks the attached
 * change-detection service to run. Services come from the two-argument constructor or from
 * IEntityServices.SetServices, and ClearServices removes them. Clone copies through the protected
 * constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
// ReSharper disable DelegateSubtraction
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// The service fields and both events are marked non-serialized, so a deserialized instance has
    /// no services and no subscribers until SetServices is called again.
    /// </summary>
    [System.Serializable]
    [Table("CalendarDay")]
    public class CalendarDay : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices,
        Services.API.Entities.ISAPICalendarDay, ICloneable<Services.API.Entities.ISAPICalendarDay>
    {
        private int _RecordID;
        /// <summary>
        /// Under the [Timestamp] attribute EF Core treats this as a concurrency token that the
        /// database fills in.
        /// </summary>
        private byte[] _ChangeCtr;
        private DateTime _CalendarDate;
        private bool _IsWorkingDay;

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        public CalendarDay()
        {
        }

        /// <summary>
        /// Only the loader and invoker are set here, so a later SetServices call will only fill the
        /// change-detection service.
        /// </summary>
        public CalendarDay(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // Skipping equal values means re-assigning the current key raises no events and
                // triggers no change detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Arrays compare by reference here, so assigning a new array with the same bytes
                // still counts as a change and raises both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CalendarDate", TypeName = "datetime")]
        public DateTime CalendarDate
        {
            get { return _CalendarDate; }
            set
            {
                if (_CalendarDate != value)
                {
                    // The check runs only on a real change, so it cannot be bypassed by re-setting
                    // a stored value. A new entity already holds DateTime.MinValue (year 1), so
                    // assigning that value is a silent no-op. Any other date outside SQL Server
                    // datetime's range throws before any event fires.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }

                    SendPropertyChanging();
                    _CalendarDate = value;
                    SendPropertyChanged("CalendarDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsWorkingDay")]
        public bool IsWorkingDay
        {
            get { return _IsWorkingDay; }
            set
            {
                if (_IsWorkingDay != value)
                {
                    SendPropertyChanging();
                    _IsWorkingDay = value;
                    SendPropertyChanged("IsWorkingDay");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Reads the backing field directly and gives the same value as RecordID and Id.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event with one shared argument whose property name is empty, so listeners
        /// learn that something is about to change but not which property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader, 
            Func<ILoadInvoker> loadInvoker, 
            Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is called only when its field is still null, so services already set
            // are kept and repeated calls do not replace them.
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
        }

        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no service is attached, for example on an instance made with the
        /// parameterless constructor or after ClearServices.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, bypassing the RecordID setter, so no change events are
            // raised and change detection is not triggered.
            _RecordID = 0;
        }

        protected CalendarDay(CalendarDay source)
            : this()
        {
            // The chained call to this() runs before the base CopyEntity step copies state from
            // the source.
            CopyEntity(source);
        }

        public Services.API.Entities.ISAPICalendarDay Clone()
        {
            return new CalendarDay(this);
        }

        #region Implementation of API.Core.IEntity

        public override int Id
        {
            get { return RecordID; }
        }

        #endregion

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
