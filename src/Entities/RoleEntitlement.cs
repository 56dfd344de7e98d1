namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.Utilities.Context;
    
    /// <summary>
    /// A permission held by a role, with a read-only flag. Unlike the other entities it does not
    /// derive from BusinessObject and has no OnCreated, so no handler is attached to its own change
    /// events.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DataAnnotations.Schema.Table("RoleEntitlement")]
    
    public class RoleEntitlement : IBusinessEntity
    {
    
        #region private fields declaration
        private int _RecordID;
        private byte[] _ChangeCtr;
        private int _RoleId;
        private int _EntitlementId;
        private bool _IsReadOnly;
        private bool _DeltaToggle;
        /// <summary>
        /// Not serialized, so only RoleId survives serialization.
        /// </summary>
        [NonSerialized]
        private Role _Role;
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// Shared empty name args, so changing events never name the property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public RoleEntitlement() 
        {
            _Role = null;
        }
        /// <summary>
        /// Constructor that is used by EntityFramework for proxy creation.
        /// </summary>
        public RoleEntitlement(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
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
                // Compares references, so a new array with equal bytes counts as a change.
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
        ///  The RoleId foreign key value to Role.RecordID.
        /// </summary>
        [MappedAttribute()]
        [Column("RoleId")]
        public int RoleId
        {
            get
            {
                return _RoleId;
            }
            set
            {
                if (_RoleId != value)
                {
                    SendPropertyChanging();
                    _RoleId = value;
                    SendPropertyChanged("RoleId");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Property (used to be) known as 'EntitlementId' which was an enumeration. 
        /// Now stored as an int and mapped explicitly to the enumeration type.
        /// </summary>
        [MappedAttribute()]
        [Column("EntitlementId")]
        public int EntitlementId
        {
            get
            {
                return _EntitlementId;
            }
            set
            {
                if (_EntitlementId != value)
                {
                    SendPropertyChanging();
                    _EntitlementId = value;
                    SendPropertyChanged("EntitlementId");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Flag indicates whether a read-only entitlement exists in this role
        /// </summary>
        [MappedAttribute()]
        [Column("IsReadOnly")]
        public bool IsReadOnly
        {
            get
            {
                return _IsReadOnly;
            }
            set
            {
                if (_IsReadOnly != value)
                {
                    SendPropertyChanging();
                    _IsReadOnly = value;
                    SendPropertyChanged("IsReadOnly");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        /// <summary>
        /// Mapped and stored like the other flags, and included in IsSameAs.
        /// </summary>
        [MappedAttribute()]
        [Column("DeltaToggle")]
        public bool DeltaToggle
        {
            get
            {
                return _DeltaToggle;
            }
            set
            {
                if (_DeltaToggle != value)
                {
                    SendPropertyChanging();
                    _DeltaToggle = value;
                    SendPropertyChanged("DeltaToggle");

                    ((IEntityServices)this).ForceDetectChanges();


                }
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// Navigation Property for linked RoleId.
        /// </summary>
        [MappedAttribute]
        private Role Role
        {
            get
            {
                // Loads on every read once a lazy loader is present. The property is private, so
                // code outside this class sets the link through RoleId.
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Role");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Role);
                }
                return _Role;
            }
            set
            {
                // Reassigning the same Role instance does nothing.
                if (!ReferenceEquals(_Role, value))
                {
                    SendPropertyChanging();
                    _Role = value;
                    SendPropertyChanged("Role");
                    // RoleId takes the role's RecordID at the time of assignment; a role not yet
                    // saved gives 0.
                    if (value != null)
                    {
                        _RoleId = ((IEntityServices)value).RealId;
                   }
                    else
                    {
                        _RoleId = default(int);
                    }

                    ((IEntityServices)this).ForceDetectChanges();


                }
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
        /// Update the table services for a loaded entity.
        /// </summary>
        /// <param name="lazyLoader">The live services provided lazy loader.</param>
        /// <param name="loadInvoker">The load invoker for a parent loaded child bag.</param>
        /// <param name="forceDetectChanges"></param>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Existing services are kept; only missing ones are filled from the factories, which
            // are called only when needed.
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
            // Does nothing until services are set, so edits made before attaching raise events
            // only.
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
            // Written without events or forced change detection.
            _RecordID = default(int);
        }
        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Unchecked cast both ways: an EntitlementId with no enum member reads back as a bare
        /// value. Setting goes through EntitlementId, so change events fire.
        /// </summary>
        public SystemEntitlementId SystemEntitlement {
            get { return (SystemEntitlementId) EntitlementId;}
            set { EntitlementId = (int) value;}
        }

        #endregion
        #region IsSameAs

        /// <summary>
        /// Compares all the properties of the Role Entitlements to determine if they are the same Role.
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns>true if the Role Entitlements are the same; otherwise false.</returns>
        public static bool IsSameAs(RoleEntitlement lhs, RoleEntitlement rhs)
        {
            // A null side, even when both are null, gives false, so two null entries are never the
            // same.
            if (lhs == null || rhs == null) return false;
            // Compares values only. RecordID, ChangeCtr and the Role reference are ignored, so two
            // saved rows with the same role, entitlement and flags count as the same.
            return ( 
                lhs.EntitlementId == rhs.EntitlementId
                && lhs.DeltaToggle == rhs.DeltaToggle
                && lhs.IsReadOnly == rhs.IsReadOnly
                && lhs.RoleId == rhs.RoleId);
        }
        #endregion
    }

}
