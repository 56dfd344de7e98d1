/*
 * Maps one row of the BusinessEventLifeTimeEvent table: a typed, dated content entry that belongs
 * to a parent BusinessEvent. Scalar properties report their changes, store the new value and then
 * request change detection through the attached service. The BusinessEvent navigation keeps both
 * sides of the relation in step. It removes this entry from the old parent's collection, adds it
 * to the new one and rewrites the BusinessEventId foreign key. Its getter goes through the lazy
 * loader and load invoker, so reading it can trigger loading while those services are attached.
 */
using VALNEVIK.Huxley.API;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>There are no comments for BusinessEventLifeTimeEvent in the schema.</summary>
    [Serializable]
    [Table("BusinessEventLifeTimeEvent")]
    public class BusinessEventLifeTimeEvent : Core.BusinessObject, ISAPIBusinessEventLifeTimeEvent, IBusinessEventLifeTimeEvent, ICloneable<ISAPIBusinessEventLifeTimeEvent>, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
    {
        #region class members
        /// <summary>
        /// Key field that backs RecordID, Id and RealId; ResetEntityId sets it to 0 without
        /// notifications.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        /// <summary>
        /// Foreign key to the parent; the BusinessEvent setter also writes it directly, without
        /// this property's events.
        /// </summary>
        private int _BusinessEventId;
        private string _Type;
        private DateTime _OccurredAt;
        private string _Content;
        /// <summary>
        /// Backing field for the parent navigation; the getter reads it only after its load
        /// requests.
        /// </summary>
        private BusinessEvent _BusinessEvent;
        /// <summary>
        /// Services are excluded from serialization and are null until set by a constructor or
        /// SetServices.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        /// <summary>
        /// Protected, so outside code copies through Clone; runs the parameterless constructor,
        /// then the base CopyEntity.
        /// </summary>
        protected BusinessEventLifeTimeEvent(BusinessEventLifeTimeEvent source) : this()
        {
            CopyEntity(source);
        }

        public ISAPIBusinessEventLifeTimeEvent Clone()
        {
            return new BusinessEventLifeTimeEvent(this);
        }

        public override int Id
        {
            get { return RecordID; }
        }

        #region overriden objects
        // none
        #endregion

        #region descriptive statics
        // none
        #endregion

        #region class Constructor
        /// <summary>Initializes a new instance of the <see cref="BusinessEventLifeTimeEvent"/> class.</summary>
        public BusinessEventLifeTimeEvent()
        {
            // The parent starts unset; the navigation getter can fill it through the lazy loader.
            _BusinessEvent = null;
        }

        /// <summary>Initializes a new instance of the <see cref="BusinessEventLifeTimeEvent"/> class.</summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        /// <param name="loadInvoker">ServiceAPI load invoker</param>
        public BusinessEventLifeTimeEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // Sets only two services; change detection stays off until SetServices supplies the
            // third.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region table property (re)Mappings
        // <summary>Gets or sets the RecordID. </summary>
        [Key]
        [Column("RecordID")]
        [Mapped]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        // <summary>Gets or sets the ChangeCtr. </summary>
        [Timestamp]
        [Column("ChangeCtr")]
        [Mapped]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // Byte arrays compare by reference, so an equal-content new array still counts as
                // a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        // <summary>Gets or sets the BusinessEventId. </summary>
        [Column("BusinessEventId")]
        [Mapped]
        public int BusinessEventId
        {
            get { return _BusinessEventId; }
            set
            {
                if (_BusinessEventId != value)
                {
                    SendPropertyChanging();
                    _BusinessEventId = value;
                    SendPropertyChanged("BusinessEventId");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        // <summary>Gets or sets the Type. </summary>
        [StringLength(50)]
        [Column("Type")]
        [Mapped]
        public string Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    SendPropertyChanging();
                    _Type = value;
                    SendPropertyChanged("Type");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        // <summary>Gets or sets the OccurredAt. </summary>
        [Column("OccurredAt", TypeName = "datetime")]
        [Mapped]
        public DateTime OccurredAt
        {
            get { return _OccurredAt; }
            set
            {
                if (_OccurredAt != value)
                {
                    // Same SQL datetime range check as elsewhere. A fresh instance can be given
                    // DateTime.MinValue without error because it equals the stored default, but
                    // 1700-01-01 throws before any event.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ExceptionCalendarDateIsOutside, $"Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _OccurredAt = value;
                    SendPropertyChanged("OccurredAt");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        // <summary>Gets or sets the Content. </summary>
        [StringLength(4000)]
        [Column("Content")]
        [Mapped]
        public string Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    SendPropertyChanging();
                    _Content = value;
                    SendPropertyChanged("Content");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        /// <summary>Reference to BusinessEvent.</summary>
        [Mapped]
        public BusinessEvent BusinessEvent
        {
            get
            {
                // Asks the lazy loader, if attached, to load the navigation named BusinessEvent
                // for this instance before the field is read.
                _LazyLoader?.Load(this, nameof(BusinessEvent));
                // Then passes the current parent, possibly null, to the load invoker before
                // returning it.
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                BusinessEvent previousValue = _BusinessEvent;
                // Reference comparison: assigning the same parent object again does nothing and
                // raises no events.
                if (!ReferenceEquals(previousValue, value))
                {
                    SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before Remove runs on the old parent's collection,
                        // so during that call this entry no longer points at the old parent.
                        _BusinessEvent = null;
                        previousValue.BusinessEventLifeTimeEvent.Remove(this);
                    }
                    _BusinessEvent = value;
                    if (value != null)
                    {
                        value.BusinessEventLifeTimeEvent.Add(this);
                        // The foreign key takes the new parent's RealId; for example, a parent
                        // with RecordID 42 gives BusinessEventId 42. The field is written
                        // directly, so no BusinessEventId events fire.
                        _BusinessEventId = (value as IEntityServices).RealId;
                    }
                    else
                    {
                        // Detaching from any parent sets the foreign key to 0.
                        _BusinessEventId = 0;
                    }
                    // A single Changed event for BusinessEvent covers both the navigation and the
                    // key update.
                    SendPropertyChanged("BusinessEvent");
                    (this as IEntityServices).ForceDetectChanges();
                }
            }
        }
        #endregion

        #region our edits

        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        #endregion

        #region Custom Property Change Notification
        #region Nested Custom EventArgs
        /// <summary>
        /// Shared static args with an empty property name, used for every PropertyChanging call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        #endregion

        #region Events
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Protected Methods
        protected virtual void SendPropertyChanging()
        {
            if ((PropertyChanging != null))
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
        #endregion
        #endregion

        /// <summary>
        /// Fills only the services still null, invoking only those factories; services passed to
        /// the constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader.Invoke();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker.Invoke();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges.Invoke();
            }
        }

        /// <summary>
        /// Drops all three services, which stops lazy loading and change detection until
        /// SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// No-op while no detector is attached.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }
        /// <summary>
        /// Zeroes the key directly, bypassing the setter's events and change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }
    }
}
