/*
 * Maps an EInvoiceEvent row, linked to one BusinessEvent, onto the EInvoiceEvent table using
 * column attributes. Each property setter acts only on a real change: it raises PropertyChanging,
 * stores the value, raises PropertyChanged and then asks the injected change detector to run.
 * Entity Framework services reach the entity either through the two-argument constructor or
 * through SetServices. ClearServices detaches them, and every later use of a service is
 * null-conditional. The BusinessEvent navigation loads lazily when read, and its setter updates
 * the parent's EInvoiceEvent collection and BusinessEventId together.
 */
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Helpers;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Entity class which represents the entity 'EInvoiceEvent'.<br/><br/>
    /// 
    /// </summary>
    [Serializable, Table("EInvoiceEvent")]
    public class EInvoiceEvent : DatabaseEntityBase, IEInvoiceEvent, IEntityServices
    {
        #region Statics

        /// <summary>
        /// Creates a new EInvoiceEvent from an object on the database.
        /// </summary>
        /// <param name="eInvoiceEvent">Dynamic result from the database from which to create the EInvoiceEvent.</param>
        public static VALNEVIK.Huxley.BusinessLayer.Entities.EInvoiceEvent CreateFromDynamic(dynamic eInvoiceEvent)
        {
            // The object initializer runs every value through the property setters, so a
            // DateOccurred outside the SQL datetime range throws here. No services are set yet, so
            // ForceDetectChanges does nothing. Because the argument is dynamic, a missing member
            // or an unconvertible value fails only at run time.
            return new VALNEVIK.Huxley.BusinessLayer.Entities.EInvoiceEvent
            {
                RecordID = eInvoiceEvent.RecordID,
                ChangeCtr = eInvoiceEvent.ChangeCtr,
                BusinessEventId = eInvoiceEvent.BusinessEventId,
                APPDevKey = eInvoiceEvent.APPDevKey,
                DateOccurred = eInvoiceEvent.DateOccurred,
                StatusCode = eInvoiceEvent.StatusCode,
                ResponseReason = eInvoiceEvent.ResponseReason,
                ResponseCode = eInvoiceEvent.ResponseCode
            };
        }

        #endregion

        #region Class Member Declarations

        private int _RecordID;
        /// <summary>
        /// Holds the row-version bytes. The setter compares arrays by reference, not by content.
        /// </summary>
        private byte[] _ChangeCtr;
        private DateTime _DateOccurred;
        private string _APPDevKey;
        private string _StatusCode;
        private string _ResponseCode;
        private string _ResponseReason;
        /// <summary>
        /// Kept in step with _BusinessEvent by the BusinessEvent setter, which writes this field
        /// directly.
        /// </summary>
        private int _BusinessEventId;
        private BusinessEvent _BusinessEvent;

        /// <summary>
        /// These services are excluded from serialization, so a deserialized copy has null services
        /// until SetServices is called.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        #region Events

        /// <summary>Occurs when a property value is changing.</summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>Occurs when a property value has changed.</summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanging" /> event.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = PropertyChanging;
            if (handler != null) handler.Invoke(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// A single shared instance with an empty property name, so PropertyChanging listeners are
        /// never told which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Events

        #region Constructors
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public EInvoiceEvent()
        {
        _BusinessEvent = null;
        }

        /// <summary>
        /// Constructor used by Entity Framework.
        /// </summary>
        public EInvoiceEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            // _ForceDetectChanges is not supplied here, so it stays null until SetServices fills
            // it.
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        
        /// <summary>
        /// Clone Constructor
        /// </summary>
        public EInvoiceEvent(EInvoiceEvent other)
        {
            CopyEntity(other);
        }
        #endregion
        
        #region IEntity implementation
        
        /// <summary>
        /// Creates a copy of this entity.
        /// </summary>
        public EInvoiceEvent Clone()
        {
            return new EInvoiceEvent(this);
        }

        /// <summary>
        /// Each slot is filled only while it is null, so services passed to the constructor are
        /// kept. A factory is invoked only for a slot that is still empty.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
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

        /// <summary>
        /// After this call the BusinessEvent getter returns the cached field without loading it,
        /// and setters no longer trigger change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the field directly, so no change events fire and change detection is not forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// Returns the raw key. Other entities read it the way the BusinessEvent setter below reads
        /// its parent's RealId.
        /// </summary>
        int IEntityServices.RealId => _RecordID;
        #endregion Infrastructure

        #region IEInvoiceEvent

        /// <summary>
        /// Identifies the primary key of the record
        /// </summary>
        [Column("RecordID"), MappedAttribute(), Key()]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
                // Assigning the value already held does nothing: no events fire and no change
                // detection runs.
                if(_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// A representation of the current state of the record in the database. It is used for concurrency detection
        /// </summary>
        [Column("ChangeCtr"), MappedAttribute(), Timestamp]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // The != comparison is by reference, so a new array with identical bytes still
                // counts as a change and raises both events.
                if(_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Full date and time
        /// </summary>
        [Column("DateOccurred", TypeName = "datetime"), MappedAttribute()]
        public DateTime DateOccurred
        {
            get
            {
                return _DateOccurred;
            }
            set
            {
                // The equality test comes before the range check. A new entity holds
                // default(DateTime), which is below the SQL minimum, yet assigning
                // default(DateTime) passes silently because the value is unchanged.
                if(_DateOccurred != value)
                {
                    // The range is checked before any event fires, so a rejected value leaves both
                    // the field and the listeners untouched.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.SD_DATETIME, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _DateOccurred = value;
                    SendPropertyChanged("DateOccurred");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// The developer key of the app the file is checked-out by. Populated with the Developer Key that was returned when the app called Log In. If the object is not checked out this has no meaning. Auto-populated by required Entity methods.
        /// </summary>
        [Column("APPDevKey"), StringLength(255), MappedAttribute()]
        public string APPDevKey
        {
            get
            {
                return _APPDevKey;
            }
            set
            {
                // String != compares by value, so assigning an equal string held in a different
                // instance raises no events.
                if(_APPDevKey != value)
                {
                    SendPropertyChanging();
                    _APPDevKey = value;
                    SendPropertyChanged("APPDevKey");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Status Code
        /// </summary>
        [Column("StatusCode"), StringLength(255), MappedAttribute()]
        public string StatusCode
        {
            get
            {
                return _StatusCode;
            }
            set
            {
                if(_StatusCode != value)
                {
                    SendPropertyChanging();
                    _StatusCode = value;
                    SendPropertyChanged("StatusCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Response Code
        /// </summary>
        [Column("ResponseCode"), StringLength(255), MappedAttribute()]
        public string ResponseCode
        {
            get
            {
                return _ResponseCode;
            }
            set
            {
                if(_ResponseCode != value)
                {
                    SendPropertyChanging();
                    _ResponseCode = value;
                    SendPropertyChanged("ResponseCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        /// <summary>
        /// Response Reason
        /// </summary>
        [Column("ResponseReason"), StringLength(2000), MappedAttribute()]
        public string ResponseReason
        {
            get
            {
                return _ResponseReason;
            }
            set
            {
                if(_ResponseReason != value)
                {
                    SendPropertyChanging();
                    _ResponseReason = value;
                    SendPropertyChanged("ResponseReason");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        
        #endregion

        #region Constraints

        /// <summary>
        /// Business Event
        /// </summary>
        [Column("BusinessEventId"), MappedAttribute()]
        public int BusinessEventId
        {
            get
            {
                return _BusinessEventId;
            }
            set
            {
                if(_BusinessEventId != value)
                {
                    SendPropertyChanging();
                    _BusinessEventId = value;
                    SendPropertyChanged("BusinessEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Gets/sets related entity of type 'BusinessEvent' in a many-to-one relationship through the association 'BusinessEventEInvoiceEvent'
        /// </summary>
        [MappedAttribute()]
        public BusinessEvent BusinessEvent
        {
            get
            {
                // When services are attached, the lazy loader first fills the navigation if it is
                // not loaded yet, and the load invoker is then handed the current value. Once
                // ClearServices has run, both calls are skipped and the cached field is returned
                // as it is.
                _LazyLoader?.Load(this, nameof(BusinessEvent));
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }
            set
            {
                var currentValue = _BusinessEvent;
                // The comparison is by identity, so a different instance that represents the same
                // BusinessEvent is still treated as a change.
                if(!ReferenceEquals(currentValue, value))
                {
                    SendPropertyChanging();
                    if (currentValue != null)
                    {
                        // The field is cleared before removal, so if removing from the old
                        // parent's collection re-enters this setter with null, the ReferenceEquals
                        // check finds nothing left to change.
                        _BusinessEvent = null;
                        currentValue.EInvoiceEvent.Remove(this);
                    }
                    _BusinessEvent = value;
                    if (value != null)
                    {
                        // Adding this entity to the new parent's collection keeps both sides of
                        // the relationship consistent. The key is copied from the parent's RealId:
                        // a parent whose RealId is 0 leaves BusinessEventId at 0.
                        value.EInvoiceEvent.Add(this);
                        _BusinessEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        // Setting the navigation to null resets the foreign key to 0. Like the
                        // branch above, it writes the field directly, so no BusinessEventId change
                        // event fires, only the BusinessEvent one.
                        _BusinessEventId = default(int);
                    }
                    SendPropertyChanged("BusinessEvent");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
        #endregion

    }
}
