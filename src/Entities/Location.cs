/*
 * Maps one row of the Location table: identifying text, visibility and selling flags, notes, a
 * primary flag, a GUID, a last-modified time, and a key to an Address row with its navigation.
 * Every constructor assigns a fresh GUID and the current service time, then subscribes the base
 * class handler to PropertyChanged. Mapped setters skip unchanged values, raise PropertyChanging
 * and PropertyChanged, then ask the injected change-detection service to rescan; LastModified also
 * rejects times that SQL Server's datetime type cannot store. Besides the mapped Address, a
 * separate AddressVO value object is exposed only through the explicit ILocation.Address, and
 * cloning copies both.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    [Table("Location")]
    public class Location : BusinessObject, IBusinessEntity, ISAPILocation
    {
        public bool UseSuppliedUid { get; set; }

        private int _RecordID;

        private byte[] _ChangeCtr;

        private string _Identifier;

        private string _Name;

        private bool _IsVisible;

        private bool _CanSell;

        private string _Notes;

        private bool _IsPrimary;

        private int _AddressRecordId;

        /// <summary>
        /// The type is nullable, but every constructor seeds it with a new GUID; only the UID
        /// setter can make it null.
        /// </summary>
        private Nullable<Guid> _UID;

        private DateTime _LastModified;

        /// <summary>
        /// Not marked NonSerialized, so the Address object is included when a Location is
        /// serialized.
        /// </summary>
        private Address _Address;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// The GUID and timestamp are written to the fields directly, so no change events fire
        /// during construction. The handler is subscribed last, so only later setter calls reach
        /// it.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
            PropertyChanged += OnPropertyChangedEvent;
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public Location()
        {
            _Address = null;
            OnCreated();
        }

        /// <summary>
        /// _ForceDetectChanges stays null until SetServices supplies it, so setters skip change
        /// detection until then.
        /// </summary>
        public Location(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
            _Address = null;
            OnCreated();
        }

        [Mapped]
        [Key]
        [Column("RecordID")]
        public int RecordID
        {
            get
            {
                return _RecordID;
            }
            set
            {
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
            get
            {
                return _ChangeCtr;
            }
            set
            {
                // The arrays are compared by reference, so a new array with identical bytes still
                // raises both events.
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
        [Column("Identifier")]
        [StringLength(255)]
        public string Identifier
        {
            get
            {
                return _Identifier;
            }
            set
            {
                // Strings compare by value, so reassigning an equal string fires no events.
                if (_Identifier != value)
                {
                    SendPropertyChanging();
                    _Identifier = value;
                    SendPropertyChanged("Identifier");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Name")]
        [StringLength(255)]
        public string Name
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

        [Mapped]
        [Column("IsVisible")]
        public bool IsVisible
        {
            get
            {
                return _IsVisible;
            }
            set
            {
                if (_IsVisible != value)
                {
                    SendPropertyChanging();
                    _IsVisible = value;
                    SendPropertyChanged("IsVisible");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CanSell")]
        public bool CanSell
        {
            get
            {
                return _CanSell;
            }
            set
            {
                if (_CanSell != value)
                {
                    SendPropertyChanging();
                    _CanSell = value;
                    SendPropertyChanged("CanSell");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Notes")]
        [StringLength(4000)]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    SendPropertyChanging();
                    _Notes = value;
                    SendPropertyChanged("Notes");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsPrimary")]
        public bool IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                if (_IsPrimary != value)
                {
                    SendPropertyChanging();
                    _IsPrimary = value;
                    SendPropertyChanged("IsPrimary");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AddressRecordId")]
        public int AddressRecordId
        {
            get
            {
                return _AddressRecordId;
            }
            set
            {
                if (_AddressRecordId != value)
                {
                    SendPropertyChanging();
                    _AddressRecordId = value;
                    SendPropertyChanged("AddressRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UID")]
        public Nullable<Guid> UID
        {
            get
            {
                return _UID;
            }
            set
            {
                // This is a lifted nullable comparison: changing from null to a GUID, or between
                // two different GUIDs, counts as a change, while null to null does not.
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public DateTime LastModified
        {
            get
            {
                return _LastModified;
            }
            set
            {
                if (_LastModified != value)
                {
                    // The range check runs only when the value differs, and before any event
                    // fires, so a rejected value leaves both the field and the listeners
                    // untouched. Example: DateTime.MinValue falls below SqlDateTime.MinValue and
                    // throws HuxleyDataException, while the current time passes.
                    if (((value < SqlDateTime.MinValue.Value) || value > SqlDateTime.MaxValue.Value))
                    {
                        throw new HuxleyDataException(ExceptionCodes.ArgumentOutOfRangeException, "Invalid Date", value);
                    }

                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public Address Address
        {
            get
            {
                // Lazy-loads the Address navigation through EF Core's loader on each read, then
                // passes the field value to the load invoker.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Address");
                }

                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Address);
                }

                return _Address;
            }

            set
            {
                var previous = _Address;
                if (previous != value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        // The field is cleared first, so anything reading it while the old Address
                        // drops this Location from its collection sees the Location as already
                        // detached.
                        _Address = null;
                        previous.Location.Remove(this);
                    }

                    _Address = value;
                    if (value != null)
                    {
                        value.Location.Add(this);
                        // The key is written to its field, so only the Address change is
                        // announced. Example: attaching an Address whose RealId is 15 sets
                        // AddressRecordId to 15, and null sets it to 0.
                        _AddressRecordId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _AddressRecordId = 0;
                    }

                    SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Only services that are still null are filled, so constructor-supplied ones are kept and
        /// their factories are not invoked.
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
        /// After this call, the Address getter returns the field without loading, and setters skip
        /// change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Resets the key without raising events or triggering change detection.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// this() runs first, so the copy starts with its own new GUID and timestamp before
        /// CopyEntity brings over the source's state.
        /// </summary>
        protected Location(Location source) : this()
        {
            this.CopyEntity(source);

            // The value object is cloned instead of sharing the same instance. If the source's is
            // null, the copy keeps the fresh AddressVO from its field initializer.
            if (source._addressVO != null)
            {
                this._addressVO = source._addressVO.Clone();
            }
            // Reading source.Address may lazy-load it on the source. The clone is attached through
            // the setter, which adds this copy to the clone's Location collection and leaves
            // AddressRecordId set to the clone's RealId.
            if (source.Address != null)
            {
                this.Address = source.Address.Clone();
            }
        }

        public override int Id
        {
            get { return _RecordID; }
        }

        /// <summary>
        /// The field initializer creates this for every instance before any constructor body runs,
        /// and it is kept separate from the mapped Address navigation.
        /// </summary>
        AddressVO _addressVO = new AddressVO();

        IAddress ILocation.Address
        {
            get { return _addressVO; }
            // The cast accepts null, but any IAddress that is not an AddressVO throws
            // InvalidCastException.
            set { _addressVO = (AddressVO)value; }
        }

        /// <summary>
        /// Returns a copy built by the protected copy constructor, typed as the service interface.
        /// </summary>
        public ISAPILocation Clone()
        {
            return new Location(this);
        }
    }
}
