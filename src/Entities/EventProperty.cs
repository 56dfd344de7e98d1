/*
 * Maps a row of the EventProperty table as an Entity Framework entity. Each mapped setter raises
 * change notifications and asks an injected change detector to rescan. The BusinessEvent
 * navigation keeps the owning event's collection and the BusinessEventId foreign key in step. Type
 * is a discriminator that this class fixes at 6. Services come from the constructor or SetServices
 * and are not serialized. Static factories build derived instances from a PropertyObject's runtime
 * value type, or copy fields from a dynamic source object.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using System.Runtime.CompilerServices;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.BusinessLayer;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;

    using VALNEVIK.Huxley.Utilities.Context;

    /// <summary>
    /// Events and injected services are marked NonSerialized, so a deserialized instance has no
    /// handlers and no services until SetServices runs again.
    /// </summary>
    [Serializable()]
    [Table("EventProperty")]
    public class EventProperty : DatabaseEntityBase, IBusinessEntity, ICloneable<EventProperty>, IDataPropertyBase, ICloneable<IDataPropertyBase>
    {
        /// <summary>
        /// Sets the discriminator to 6, the only value the Type setter accepts on this instance.
        /// </summary>
        public EventProperty()
            : base()
        {
            _BusinessEvent = null;
            _Type = 6;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the discriminator is set before the
        /// services are stored.
        /// </summary>
        public EventProperty(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        protected Int32 _RecordID;
        [MappedAttribute()]
        [Key]
        [Column("RecordID")]
        public Int32 RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Every scalar setter follows this pattern: it does nothing when the value is
                // unchanged; otherwise it raises changing, stores the value, raises changed, then
                // forces change detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Byte[] _ChangeCtr;
        [MappedAttribute()]
        [Timestamp]
        [Column("ChangeCtr")]
        public Byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // Byte arrays compare by reference here, so assigning a new array with identical
                // bytes still counts as a change.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        protected Int32 _Type;
        [MappedAttribute()]
        [Column("Type")]
        public Int32 Type
        {
            get
            {
                return _Type;
            }
            set
            {
                // The value is never stored. Assigning the current value is a no-op and any other
                // value throws. For example, with _Type at 6, setting 6 passes and setting 3
                // throws, so Type can only change through the field, as CreateFromDynamic does.
                if (_Type != value)
                    throw new HuxleyDataException(ExceptionCodes.EFInvalidDiscriminatorValue, "Invalid Discriminator Value", value);
            }
        }

        private Int32 _BusinessEventId;
        [MappedAttribute()]
        [Column("BusinessEventId")]
        public Int32 BusinessEventId
        {
            get
            {
                return _BusinessEventId;
            }
            set
            {
                if (_BusinessEventId != value)
                {
                    SendPropertyChanging();
                    _BusinessEventId = value;
                    SendPropertyChanged("BusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private String _Name;
        [MappedAttribute()]
        [StringLength(255)]
        [Column("Name")]
        public String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    SendPropertyChanging();
                    _Name = value;
                    SendPropertyChanged("Name");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Nullable comparison treats null and null as equal, so clearing an already-null value
        /// raises nothing.
        /// </summary>
        private Nullable<Int64> _ValueLong;
        [MappedAttribute()]
        [Column("ValueLong")]
        public Nullable<Int64> ValueLong
        {
            get
            {
                return _ValueLong;
            }
            set
            {
                if (_ValueLong != value)
                {
                    SendPropertyChanging();
                    _ValueLong = value;
                    SendPropertyChanged("ValueLong");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private BusinessEvent _BusinessEvent;
        [MappedAttribute()]
        public BusinessEvent BusinessEvent
        {
            get
            {
                // Every read asks the lazy loader to load the navigation by name, then hands the
                // result to the load invoker. Both steps are skipped when no services are set.
                _LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                var previousValue = _BusinessEvent;
                // Casting to object forces a reference comparison, bypassing any overloaded
                // equality on BusinessEvent.
                if ((object)previousValue != (object)value)
                {
                    SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before the old event's collection is updated, so
                        // this entity no longer points to that event while it is being removed.
                        _BusinessEvent = null;
                        previousValue.EventProperty.Remove(this);
                    }
                    _BusinessEvent = value;
                    if (value != null)
                    {
                        value.EventProperty.Add(this);
                        // The foreign key is written straight to the field from the new event's
                        // RealId, without a BusinessEventId change notification.
                        _BusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Detaching from any event resets the foreign key to 0.
                        _BusinessEventId = 0;
                    }
                    SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #region IEntityServices

        /// <summary>
        /// Returns the record key field directly, with no lazy loading.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        /// <summary>
        /// One shared instance serves every changing notification, so handlers cannot tell which
        /// property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                // Raised only when at least one handler is attached; otherwise the call does
                // nothing.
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

        void IEntityServices.ResetEntityId()
        {
            // Zeroes the key without notifications or change detection.
            _RecordID = 0;
        }

        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
        {
            // Only missing services are filled. Each factory is invoked only when its field is
            // null, so services passed to the constructor are kept.
            if (_LazyLoader == null)
            {
                _LazyLoader = lazyLoader();
            }
            if (_LoadInvoker == null)
            {
                _LoadInvoker = loadInvoker();
            }
            if (_ForceDetectChanges == null)
            {
                _ForceDetectChanges = forceDetectChanges();
            }
        }

        void IEntityServices.ClearServices()
        {
            // After this, lazy loading, the load invoker and forced change detection all become
            // no-ops until services are set again.
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        #endregion

        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #region IDataProperty Members

        /// <summary>
        /// Forwards to the virtual Clone. Because the base version throws, cloning works only
        /// through a type that overrides it.
        /// </summary>
        IDataPropertyBase ICloneable<IDataPropertyBase>.Clone()
        {
            return Clone();
        }

        public virtual EventProperty Clone()
        {
            throw new InvalidOperationException("Don't call this base version!");
        }

        [NonSerialized]
        public static IEnumerable<int> EventProperty_TypeIds = new List<int>() { 1, 2, 3, 4, 5, 6 };

        public static EventProperty CreateEventProperty(string name, PropertyObject prop)
        {
            // Returns null for an empty name, a null property or a null value.
            if (string.IsNullOrEmpty(name) || prop == null || prop.Value == null)
                return null;

            // Matches the exact runtime type. An int value of 42 yields EventPropertyInt, while a
            // long 42L or a float matches no branch and yields null.
            if (prop.Value.GetType() == typeof(int))
            {
                return new EventPropertyInt(name, prop.ToInt());
            }
            if (prop.Value.GetType() == typeof(bool))
            {
                return new EventPropertyBool(name, prop.ToBool());
            }
            if (prop.Value.GetType() == typeof(string))
            {
                return new EventPropertyString(name, prop.ToString());
            }
            if (prop.Value.GetType() == typeof(double))
            {
                return new EventPropertyFloat(name, prop.ToDouble());
            }
            if (prop.Value.GetType() == typeof(DateTime))
            {
                return new EventPropertyDateTime(name, prop.ToDateTime());
            }
            return null;
        }

        protected static EventProperty CreateFromDynamic(dynamic eventProperty, EventProperty prop)
        {
            // Writes fields directly, bypassing the setters. No notifications are raised, no
            // change detection runs and no discriminator check applies. Members are bound at
            // runtime, so a missing member on the source fails only when this line executes.
            prop._BusinessEventId = eventProperty.BusinessEventId;
            prop._ChangeCtr = eventProperty.ChangeCtr;
            prop._Name = eventProperty.Name;
            prop._RecordID = eventProperty.RecordID;
            prop._ValueLong = eventProperty.ValueLong;
            // The discriminator is taken from the source, so an instance can end up with any Type
            // value.
            prop._Type = eventProperty.Type;

            return prop;
        }

        public static EventProperty CreateFromDynamic(dynamic eventProperty)
        {
            // Starts with Type 6, which the copied Type then overwrites.
            EventProperty prop = new EventProperty();
            prop = CreateFromDynamic(eventProperty, prop);
            // Assigns ValueLong again from the same source member already copied by the helper.
            prop._ValueLong = eventProperty.ValueLong;
            return prop;
        }

        #endregion
    }
}
