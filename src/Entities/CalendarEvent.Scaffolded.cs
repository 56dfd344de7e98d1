/*
 * Represents one row of the CalendarEvent table for Entity Framework Core: a date, a description
 * of up to 255 characters and a day-of-month flag. The pattern follows CalendarDay. Setters ignore
 * equal values, notify listeners before and after the write, then request change detection through
 * an optional service. IEntityServices lets the data layer attach, clear and use those services
 * and reset the key. Clone produces a copy built by the protected copy constructor.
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
    /// Serializable for binary transfer, but the services and event subscribers below are excluded
    /// from serialization.
    /// </summary>
    [System.Serializable]
    [Table("CalendarEvent")]
    public class CalendarEvent : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices,
        Services.API.Entities.ISAPICalendarEvent, ICloneable<Services.API.Entities.ISAPICalendarEvent>
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private DateTime _CalendarDate;
        private String _Description;
        private bool _IsDayOfMonthSpecific;

        /// <summary>
        /// These are set either by the two-argument constructor or by IEntityServices.SetServices,
        /// and are nulled by ClearServices.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        public CalendarEvent()
        {
        }

        /// <summary>
        /// Leaves _ForceDetectChanges null, so property setters do not trigger change detection
        /// until SetServices supplies it.
        /// </summary>
        public CalendarEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
                if (_RecordID != value)
                {
                    // The order is changing event, write, changed event, change detection, so
                    // PropertyChanging listeners still read the old key.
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
                // This is a reference comparison on byte arrays: a different array instance
                // holding identical bytes is still treated as a new value.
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
                    // SqlDateTime bounds are narrower than DateTime's, so a value such as
                    // DateTime.MinValue is rejected with HuxleyDataException. Because the
                    // exception is thrown before SendPropertyChanging, a rejected date leaves the
                    // field and listeners untouched.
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
        [StringLength(255)]
        [Column("Description")]
        public String Description
        {
            get { return _Description; }
            set
            {
                // String inequality is by value, so setting an equal string, or null when the
                // field is already null, changes nothing.
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsDayOfMonthSpecific")]
        public bool IsDayOfMonthSpecific
        {
            get { return _IsDayOfMonthSpecific; }
            set
            {
                if (_IsDayOfMonthSpecific != value)
                {
                    SendPropertyChanging();
                    _IsDayOfMonthSpecific = value;
                    SendPropertyChanged("IsDayOfMonthSpecific");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Explicit interface member returning the raw field, so it matches RecordID and Id.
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
        /// Virtual so a subclass can change how notification is raised; every setter calls it
        /// before writing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new argument object is created on each call, carrying the property name passed by the
        /// setter.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Factories are invoked lazily and only for fields still null, so a loader given to the
        /// constructor survives this call.
        /// </summary>
        void IEntityServices.SetServices(
            Func<ILazyLoader> lazyLoader, 
            Func<ILoadInvoker> loadInvoker, 
            Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) _LazyLoader = lazyLoader();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker();
            if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this, setters still raise events but ForceDetectChanges becomes a no-op until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Safe to call from every setter because it checks for a missing service instead of
        /// failing.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null) _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Sets the key to zero without calling the setter, so no events or change detection
            // occur.
            _RecordID = 0;
        }

        protected CalendarEvent(CalendarEvent source)
            : this()
        {
            CopyEntity(source);
        }

        /// <summary>
        /// Returns a new instance typed as the service API interface.
        /// </summary>
        public Services.API.Entities.ISAPICalendarEvent Clone()
        {
            return new CalendarEvent(this);
        }

        #region Implementation of API.Core.IEntity

        public override int Id
        {
            // Overrides the base identifier with the mapped key, going through the RecordID
            // getter.
            get { return RecordID; }
        }

        #endregion

        /// <summary>
        /// One static instance shared by all CalendarEvent objects, reused on every
        /// PropertyChanging call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
