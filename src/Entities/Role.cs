namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    
    /// <summary>
    /// Role entity: a named role, possibly system defined, with its user assignments. A new Role
    /// gets a fresh UID and a LastModified stamp on creation.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DataAnnotations.Schema.Table("Role")]
    
    public class Role : BusinessObject, IBusinessEntity, ISAPIRole
    {
    
        #region private fields declaration
        private int _RecordID;
        private byte[] _ChangeCtr;
        private Nullable<int> _SystemRoleEnum;
        private bool _IsSystem;
        private string _Name;
        private string _Description;
        private Nullable<global::System.Guid> _UID;
        private System.DateTime _LastModified;
        /// <summary>
        /// Serialized with the role, unlike the navigation fields of the child entities.
        /// </summary>
        private ICollection<UserRole> _UserRole;
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        #endregion
    
        #region Extensibility methods
    
        private void OnCreated()
        {
            // Every new instance, including ones built for loading, gets a new GUID. Loading or
            // copying is expected to overwrite it.
            _UID = Guid.NewGuid();
            // The stamp is written to the field directly, so the date range check in the
            // LastModified setter is skipped here.
            _LastModified = DateUtility.NowForServices();
            this.PropertyChanged += OnPropertyChangedEvent;
        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public Role() 
        {
            // Built before OnCreated. Adding or removing a UserRole calls attach_UserRole or
            // detach_UserRole, which set or clear that entry's Role.
            _UserRole = new NotifyingHashSet<UserRole>(this, attach_UserRole, detach_UserRole);
            OnCreated();
        }
        /// <summary>
        /// Constructor that is used by EntityFramework for proxy creation.
        /// </summary>
        public Role(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Primitive Properties
        /// <summary>
        /// Unique identifier for this entity
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Key]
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
        /// <summary>
        /// Used for Concurrency checking
        /// </summary>
        [MappedAttribute()]
        [global::System.ComponentModel.DataAnnotations.Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return _ChangeCtr;
            }
            set
            {
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged("ChangeCtr");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Property (used to be) known as 'RoleTypeId' which was an enumeration. 
        /// Now stored as a nullable int and mapped explicitly to the enumeration type.
        /// </summary>
        [MappedAttribute()]
        [Column("SystemRoleEnum")]
        public Nullable<int> SystemRoleEnum
        {
            get
            {
                return _SystemRoleEnum;
            }
            set
            {
                if (_SystemRoleEnum != value)
                {
                    SendPropertyChanging();
                    _SystemRoleEnum = value;
                    SendPropertyChanged("SystemRoleEnum");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Indicates whether or not this role is a VALNEVIK system defined role (Administrator, Time & Attendance only, Supervisor or Employee).
        /// </summary>
        [MappedAttribute()]
        [Column("IsSystem")]
        public bool IsSystem
        {
            get
            {
                return _IsSystem;
            }
            set
            {
                if (_IsSystem != value)
                {
                    SendPropertyChanging();
                    _IsSystem = value;
                    SendPropertyChanged("IsSystem");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Name of the role, unique for payroll.
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        [Column("Name")]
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
        /// <summary>
        /// Description for a role.
        /// </summary>
        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.StringLength(4000)]
        [Column("Description")]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    SendPropertyChanging();
                    _Description = value;
                    SendPropertyChanged("Description");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Unique identifier for the entity 
        /// </summary>
        [MappedAttribute()]
        [Column("UID")]
        public Nullable<global::System.Guid> UID
        {
            get
            {
                return _UID;
            }
            set
            {
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged("UID");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// The last datetime at which the entity was modified.
        /// </summary>
        [MappedAttribute()]
        [Column("LastModified", TypeName = "datetime")]
        public System.DateTime LastModified
        {
            get
            {
                return _LastModified;
            }
            set
            {
                if (_LastModified != value)
                {
                    // The column is SQL datetime, so values outside its range (years 1753 to 9999)
                    // are rejected here rather than failing when saved. DateTime.MinValue is one
                    // such value.
                    if (value < (System.DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (System.DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDateTime, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// Navigation Property for UserRole.
        /// </summary>
        [MappedAttribute]
        public ICollection<UserRole> UserRole
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "UserRole");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_UserRole);
                }
                return _UserRole;
            }
            set
            {
                // Replaces the collection with no equality check, so change detection is forced
                // even for the same instance. Only a NotifyingHashSet gets this entity's services
                // injected; other collections do not call the attach or detach callbacks.
                _UserRole = value;
                if (value is NotifyingHashSet<UserRole> services) services.InjectEntityServices(this);

                ((IEntityServices)this).ForceDetectChanges();


            }
        }
        #endregion

        #region IEntityServices Implementation
        /// <summary>
        /// Returns the entity id.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }

        #region IEntity functions

        /// <summary>
        /// This event is fired when the property is changing.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// This event is fired when the property has been changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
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

        /// <summary>
        /// Applies the entity services to a value being attached to the entity.
        /// </summary>
        /// <param name="entity"></param>
        private void attach_UserRole(UserRole entity)
        {
            SendPropertyChanging();
            // Sets the back reference on the added entry so its link points at this role.
            entity.Role = this;
        }
        /// <summary>
        /// Removed the entity services from a value being detached from the entity.
        /// </summary>
        /// <param name="entity"></param>
        private void detach_UserRole(UserRole entity)
        {
            SendPropertyChanging();
            // Clearing the back reference on removal also clears the entry's link to this role.
            entity.Role = null;
        }

        /// <summary>
        /// Update the table services for a loaded entity.
        /// </summary>
        /// <param name="lazyLoader">The live services provided lazy loader.</param>
        /// <param name="loadInvoker">The load invoker for a parent loaded child bag.</param>
        /// <param name="forceDetectChanges"></param>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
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
        /// Clear the table services references.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        /// <summary>
        /// Calls on live services to mark this entity as 'dirty'.
        /// </summary>
        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
            {
                _ForceDetectChanges.ForceDetectChanges();
            }
        }

        /// <summary>
        /// Resets the 'virtual' identifier for this entity to its default.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }
        #endregion
        #endregion
  
        #region IEntity methods

        /// <summary>
        /// This value is part of IEntity and is used as the Data Services Row Id.
        /// </summary>
        public override int Id
        {            
            get
            {
                return RecordID;
            }
        }
                
        #endregion

        #region Clonable
        /// <summary>
        /// Clones a Role by copying its entity values.
        /// </summary>
        /// <returns></returns>
        public ISAPIRole Clone()
        {
            // The clone gets its own new UID and LastModified from OnCreated before CopyEntity
            // runs, and starts with an empty UserRole set and no services.
            Role clone = new Role();
            clone.CopyEntity(this);
                                                           
            return clone;
        }
        #endregion

        #region Properties


		/// <summary>
		/// This field is never persisted.
		/// </summary>
		public bool UseSuppliedUid { get; set; }

        /// <summary>
        /// A null SystemRoleEnum gives null. Any other int is cast unchecked, so a value with no
        /// matching SystemRoleId member comes back as a bare number instead of failing.
        /// </summary>
        public SystemRoleId?  SystemRoleId {
            get {
                if (!this.SystemRoleEnum.HasValue)
                {
                    return null;
                }
                return (SystemRoleId)this.SystemRoleEnum.Value;
            }
        }

        #endregion

  }
               
}
