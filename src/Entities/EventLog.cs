/*
 * Maps one event record, tied to another entity by type and id, onto the EventLog table through EF
 * Core attributes. Every property setter follows the same path: compare with the stored value,
 * raise PropertyChanging, write the field, raise PropertyChanged with the property's name, then
 * pass the change to the injected IForceDetectChanges service. The three helper services can come
 * from the two-argument constructor or from SetServices, and ClearServices drops all of them.
 * Until a change-detection service is supplied, setters raise only the two events.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel;

    using VALNEVIK.Huxley.API;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    using VALNEVIK.Huxley.Utilities.Context;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    [Table("EventLog")]
    public class EventLog : IBusinessEntity, IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _EntityType;
        private string _EntityId;
        private DateTime _EventDate;
        private string _EventType;
        private string _EventDescription;
        private string _EventMetadata;
        private string _LinkedEntity;
        /// <summary>
        /// The three service references and the two event backing fields are left out of binary
        /// serialization, so a deserialized copy has no services and no subscribers until
        /// SetServices runs again.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        public EventLog()
        {
        }

        /// <summary>
        /// Only the lazy loader and load invoker are set here, so setters skip change detection
        /// until SetServices supplies the third service.
        /// </summary>
        public EventLog(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get { return _RecordID; }
            set
            {
                // An equal value returns early with no events and no change detection, so
                // assigning the current value does nothing.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return _ChangeCtr; }
            set
            {
                // For a byte array, != compares references, so a new array holding the same bytes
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

        [MappedAttribute]
        [Column("EntityType")]
        [StringLength(255)]
        public string EntityType
        {
            get { return _EntityType; }
            set
            {
                if (_EntityType != value)
                {
                    SendPropertyChanging();
                    _EntityType = value;
                    SendPropertyChanged("EntityType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EntityId")]
        [StringLength(255)]
        public string EntityId
        {
            get { return _EntityId; }
            set
            {
                if (_EntityId != value)
                {
                    SendPropertyChanging();
                    _EntityId = value;
                    SendPropertyChanged("EntityId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EventDate", TypeName="datetime")]
        public DateTime EventDate
        {
            get { return _EventDate; }
            set
            {
                if (_EventDate != value)
                {
                    // The range check runs before any event fires, so a value outside SQL
                    // datetime's range throws HuxleyDataException and leaves the field and
                    // subscribers untouched; for example default(DateTime), year 1, is rejected
                    // because SqlDateTime starts in 1753. The constructor does not use this
                    // setter, so a new instance still holds that default value.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                    SendPropertyChanging();
                    _EventDate = value;
                    SendPropertyChanged("EventDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EventType")]
        [StringLength(255)]
        public string EventType
        {
            get { return _EventType; }
            set
            {
                if (_EventType != value)
                {
                    SendPropertyChanging();
                    _EventType = value;
                    SendPropertyChanged("EventType");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EventDescription")]
        [StringLength(2000)]
        public string EventDescription
        {
            get { return _EventDescription; }
            set
            {
                if (_EventDescription != value)
                {
                    SendPropertyChanging();
                    _EventDescription = value;
                    SendPropertyChanged("EventDescription");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("EventMetadata")]
        [StringLength(2000)]
        public string EventMetadata
        {
            get { return _EventMetadata; }
            set
            {
                if (_EventMetadata != value)
                {
                    SendPropertyChanging();
                    _EventMetadata = value;
                    SendPropertyChanged("EventMetadata");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("LinkedEntity")]
        [StringLength(255)]
        public string LinkedEntity
        {
            get { return _LinkedEntity; }
            set
            {
                if (_LinkedEntity != value)
                {
                    SendPropertyChanging();
                    _LinkedEntity = value;
                    SendPropertyChanged("LinkedEntity");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        #region change tracking

        /// <summary>
        /// One shared instance with an empty property name is reused for every PropertyChanging
        /// event, so listeners are not told which property is about to change.
        /// </summary>
        static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // With no subscribers, nothing is raised and the setter continues normally.
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region services

        /// <summary>
        /// Reads the backing field directly, so it returns 0 after ResetEntityId and raises no
        /// events.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        /// <summary>
        /// Each factory is invoked only when its field is still null, so services passed to the
        /// constructor are kept and their factories are never called.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader.Invoke();
            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker.Invoke();
            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges.Invoke();
        }

        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Does nothing when no change-detection service is set, which is the case after
        /// construction or ClearServices.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the field directly, bypassing the RecordID setter, so no events are raised and no
        /// change detection runs; a record with RecordID 42 silently becomes 0.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        #endregion
    }
}
