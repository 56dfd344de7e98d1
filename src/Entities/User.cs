/*
 * Maps a user row of the "User" table to an entity that raises property change events, asks for
 * change detection after each change, and links four child collections back to itself. Each scalar
 * setter checks the value and raises a changing notice, stores the value, raises a changed notice,
 * and then asks for detection. Role membership lives in a set of role ids, rebuilt from the
 * UserRole rows in OnLoaded. A map from SystemRoleId to database role id is refreshed lazily once
 * OnTrackedByContext has run. At save time, role ids added to the set become new UserRole rows,
 * and removed ids become deletions in the update change list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Security.Principal;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{       
    [Table("User")]
    [global::System.Serializable]
    public partial class User: BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices
    {
        #region Model
        /// <summary>
        /// Backing fields for the mapped columns and navigations; the property setters compare
        /// against these before raising any event, so assigning an unchanged value is silent.
        /// </summary>
        private int _RecordID;
        private byte[] _ChangeCtr;
        private string _UserName;
        private Nullable<System.DateTime> _UserSince;
        private bool _IsInactive;
        private bool _IsAdmin;
        private Nullable<System.DateTime> _LastAccessDate;
        private string _EmailAddress;
        private string _MydotIdentity;
        private Nullable<System.Guid> _UID;
        private bool _IsReadOnly;
        private System.DateTime _LastModified;
        private bool _IsSystem;
        private bool _IsAdvisor;
        private bool _IsSoftDeleted;
        private ICollection<LoginSession> _LoginSession;
        private ICollection<UserData> _UserData;
        private ICollection<UserPreferences> _UserPreferences;
        private ICollection<UserRole> _UserRole;

        /// <summary>
        /// Called from the parameterless constructor, which every other constructor chains to, so
        /// each new instance gets a fresh UID and a LastModified stamp without going through the
        /// setters or their date check.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Database role ids the user holds; this is what RoleIds exposes and what IsInRole(int)
        /// searches, and its Added and Removed members drive the role rows written at save.
        /// </summary>
        private IdTrackingCollection _roleIdTrackingCollection = new IdTrackingCollection();
        /// <summary>
        /// Keyed by SystemRoleId, valued by the Role's RecordID; filled only by
        /// RefreshSystemRoleIdMap or copied in by the two non-public constructors.
        /// </summary>
        private IDictionary<SystemRoleId, int> _systemRoleIdMap = new Dictionary<SystemRoleId, int>();
        /// <summary>
        /// True once the entity is tracked; while true, every GetSystemRoleIdMap call retries the
        /// refresh, and only a refresh that finds loaded Role rows clears it.
        /// </summary>
        private bool _canRefreshSystemRoleMap;
        #endregion

        #region Constructors

        /// <summary>
        /// Each child collection is given attach and detach callbacks, so adding a child sets its
        /// User to this user and removing one clears it.
        /// </summary>
        public User() :
            base()
        {
            this._LoginSession = new NotifyingHashSet<LoginSession>(this, attach_LoginSession, detach_LoginSession);
            this._UserData = new NotifyingHashSet<UserData>(this, attach_UserData, detach_UserData);
            this._UserPreferences = new NotifyingHashSet<UserPreferences>(this, attach_UserPreferences, detach_UserPreferences);
            this._UserRole = new NotifyingHashSet<UserRole>(this, attach_UserRole, detach_UserRole);
            OnCreated();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the collections, UID and LastModified
        /// exist before the loader services are stored.
        /// </summary>
        public User(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }
        #endregion

        #region Data Model

        /// <summary>
        /// Every scalar setter ends with ForceDetectChanges, which does nothing until SetServices
        /// has supplied a detector.
        /// </summary>
        [Key]
        [Mapped]
        [Column("RecordID")]
        public int RecordID
        {
            get { return this._RecordID; }
            set
            {
                if ((this._RecordID != value))
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// For a byte array, != compares references, so assigning a new array with the same bytes
        /// still counts as a change and raises both events.
        /// </summary>
        [Timestamp]
        [Mapped]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get { return this._ChangeCtr; }
            set
            {
                if ((this._ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The 255 length is only an annotation here; the setter stores longer strings without
        /// complaint.
        /// </summary>
        [StringLength(255)]
        [Mapped]
        [Column("UserName")]
        public string UserName
        {
            get { return this._UserName; }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UserSince", TypeName = "datetime")]
        public Nullable<System.DateTime> UserSince
        {
            get { return this._UserSince; }
            set
            {
                // Comparison is on the nullable value, so setting null over null is a no-op and
                // setting null over a date is a change.
                if (this._UserSince != value)
                {
                    if (value.HasValue)
                    {
                        // Dates outside the SQL Server datetime range (1753-01-01 to 9999-12-31)
                        // throw before any event is raised, so a rejected value leaves the field
                        // and listeners untouched; for example, default(DateTime) in year 1 throws
                        // here.
                        if (value < (DateTime) SqlDateTime.MinValue || value > (DateTime) SqlDateTime.MaxValue)
                            throw new HuxleyDataException(ExceptionCodes.ManipulationFailure, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._UserSince = value;
                    this.SendPropertyChanged("UserSince");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsInactive")]
        public bool IsInactive
        {
            get { return this._IsInactive; }
            set
            {
                if ((this._IsInactive != value))
                {
                    this.SendPropertyChanging();
                    this._IsInactive = value;
                    this.SendPropertyChanged("IsInactive");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsAdmin")]
        public bool IsAdmin
        {
            get { return this._IsAdmin; }
            set
            {
                if ((this._IsAdmin != value))
                {
                    this.SendPropertyChanging();
                    this._IsAdmin = value;
                    this.SendPropertyChanged("IsAdmin");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastAccessDate", TypeName = "datetime")]
        public Nullable<System.DateTime> LastAccessDate
        {
            get { return this._LastAccessDate; }
            set
            {
                if (this._LastAccessDate != value)
                {
                    if (value.HasValue)
                    {
                        // Same range rule as UserSince: a null passes, and a value before 1753 or
                        // after 9999 throws before the field changes.
                        if (value < (DateTime) SqlDateTime.MinValue || value > (DateTime) SqlDateTime.MaxValue)
                            throw new HuxleyDataException(ExceptionCodes.ManipulationFailure, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._LastAccessDate = value;
                    this.SendPropertyChanged("LastAccessDate");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [StringLength(255)]
        [Mapped]
        [Column("EmailAddress")]
        public string EmailAddress
        {
            get { return this._EmailAddress; }
            set
            {
                if ((this._EmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._EmailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [StringLength(255)]
        [Mapped]
        [Column("MydotIdentity")]
        public string MydotIdentity
        {
            get { return this._MydotIdentity; }
            set
            {
                if ((this._MydotIdentity != value))
                {
                    this.SendPropertyChanging();
                    this._MydotIdentity = value;
                    this.SendPropertyChanged("MydotIdentity");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("UID")]
        public Nullable<System.Guid> UID
        {
            get { return this._UID; }
            set
            {
                if ((this._UID != value))
                {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsReadOnly")]
        public bool IsReadOnly
        {
            get { return this._IsReadOnly; }
            set
            {
                if ((this._IsReadOnly != value))
                {
                    this.SendPropertyChanging();
                    this._IsReadOnly = value;
                    this.SendPropertyChanged("IsReadOnly");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public System.DateTime LastModified
        {
            get { return this._LastModified; }
            set
            {
                if ((this._LastModified != value))
                {
                    // Unlike the nullable dates, this check always runs on a change, so assigning
                    // default(DateTime) throws; OnCreated sets the field directly and skips this
                    // check.
                    if (value < (DateTime) SqlDateTime.MinValue || value > (DateTime) SqlDateTime.MaxValue)
                        throw new HuxleyDataException(ExceptionCodes.ManipulationFailure, "Invalid Date", value);
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsSystem")]
        public bool IsSystem
        {
            get { return this._IsSystem; }
            set
            {
                if ((this._IsSystem != value))
                {
                    this.SendPropertyChanging();
                    this._IsSystem = value;
                    this.SendPropertyChanged("IsSystem");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsAdvisor")]
        public bool IsAdvisor
        {
            get { return this._IsAdvisor; }
            set
            {
                if ((this._IsAdvisor != value))
                {
                    this.SendPropertyChanging();
                    this._IsAdvisor = value;
                    this.SendPropertyChanged("IsAdvisor");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("IsSoftDeleted")]
        public bool IsSoftDeleted
        {
            get { return this._IsSoftDeleted; }
            set
            {
                if ((this._IsSoftDeleted != value))
                {
                    this.SendPropertyChanging();
                    this._IsSoftDeleted = value;
                    this.SendPropertyChanged("IsSoftDeleted");
                    ((IEntityServices) this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Each read first asks the lazy loader to load the navigation and then hands the set to
        /// the load invoker; both are skipped when null, as after the parameterless constructor or
        /// ClearServices.
        /// </summary>
        [Mapped]
        public ICollection<LoginSession> LoginSession
        {
            get
            {
                this._LazyLoader?.Load(this, "LoginSession");
                _LoadInvoker?.Invoke(_LoginSession);
                return this._LoginSession;
            }
            set
            {
                // The setter replaces the collection without comparing and raises no property
                // events; services are injected only when the new value is a NotifyingHashSet, so
                // a plain set loses the attach and detach wiring.
                this._LoginSession = value;
                (value as NotifyingHashSet<LoginSession>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }

        [Mapped]
        public ICollection<UserData> UserData
        {
            get
            {
                this._LazyLoader?.Load(this, "UserData");
                this._LoadInvoker?.Invoke(this._UserData);
                return this._UserData;
            }
            set
            {
                this._UserData = value;
                (value as NotifyingHashSet<UserData>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }

        [Mapped]
        public ICollection<UserPreferences> UserPreferences
        {
            get
            {
                this._LazyLoader?.Load(this, "UserPreferences");
                this._LoadInvoker?.Invoke(this._UserPreferences);
                return this._UserPreferences;
            }
            set
            {
                this._UserPreferences = value;
                (value as NotifyingHashSet<UserPreferences>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }

        [Mapped]
        public ICollection<UserRole> UserRole
        {
            get
            {
                this._LazyLoader?.Load(this, "UserRole");
                this._LoadInvoker?.Invoke(this._UserRole);
                return this._UserRole;
            }
            set
            {
                this._UserRole = value;
                (value as NotifyingHashSet<UserRole>)?.InjectEntityServices(this);
                (this as IEntityServices).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Reads the field directly, so it never raises events or triggers loading.
        /// </summary>
        int IEntityServices.RealId => this._RecordID;

        #endregion

        #region Notify Property Changed/Changing

        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        [field:NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging listeners are never
        /// told which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        // Attach entity
        private void attach_LoginSession(LoginSession entity)
        {
            // Raises the unnamed changing notice on this user before pointing the child's
            // back-reference here; the same pattern repeats for all four collections.
            this.SendPropertyChanging();
            entity.User = this;
        }

        // Detach entity
        private void detach_LoginSession(LoginSession entity)
        {
            this.SendPropertyChanging();
            // Detaching clears the child's User rather than removing the child anywhere else.
            entity.User = null;
        }

        // Attach entity
        private void attach_UserData(UserData entity)
        {
            this.SendPropertyChanging();
            entity.User = this;
        }

        // Detach entity
        private void detach_UserData(UserData entity)
        {
            this.SendPropertyChanging();
            entity.User = null;
        }

        // Attach entity
        private void attach_UserPreferences(UserPreferences entity)
        {
            this.SendPropertyChanging();
            entity.User = this;
        }

        // Detach entity
        private void detach_UserPreferences(UserPreferences entity)
        {
            this.SendPropertyChanging();
            entity.User = null;
        }

        // Attach entity
        private void attach_UserRole(UserRole entity)
        {
            this.SendPropertyChanging();
            entity.User = this;
        }

        // Detach entity
        private void detach_UserRole(UserRole entity)
        {
            this.SendPropertyChanging();
            entity.User = null;
        }

        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            // Each factory is invoked only when its slot is empty, so services passed to the
            // constructor or set earlier are kept, and calling this again replaces nothing.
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
            // After clearing, lazy loading, the load invoker and ForceDetectChanges all become
            // no-ops until SetServices runs again.
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly with no events or detection, unlike assigning RecordID.
            this._RecordID = 0;
        }

        #endregion
    }

    partial class User : ISAPIUser, IIntUser, ILoadable, IEntityTrackedNotification
    {
        /// <summary>
        ///     Provides a mechanism for making sure only one copy of a
        ///     user is created.
        ///     Unlike most classes, user objects need to have a 
        ///     <see cref="System.Security.Principal.GenericPrincipal"/> assigned to them.
        ///     This belongs in the business layer, so it is done here.
        /// </summary>
        internal GenericPrincipal UserPrincipal
        {
            get { return _principal; }

            set
            {
                // Write-once: the first non-null value sticks and later assignments are ignored;
                // assigning null while still empty leaves the slot open.
                if (_principal == null)
                {
                    _principal = value;
                }
            }
        }

        /// <summary>
        ///     check to see if the user is part of the supplied role
        /// </summary>
        /// <param name="role">
        /// check for this role
        /// </param>
        /// <returns>
        /// was the user in this role
        /// </returns>
        public bool IsInRole(int role)
        {
            // Compares against database role ids, not SystemRoleId values, so 5 here means the
            // Role whose RecordID is 5.
            return RoleIds.Contains(role);
        }

        /// <summary>
        /// Returns the User's record ID.
        /// </summary>
        /// <returns>The User's record ID</returns>
        public override int Id
        {
            get
            { return RecordID; }
        }

        /// <summary>
        /// Convenience property that returns whether or not the User has
        /// any roles assigned.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // Active needs both a cleared IsInactive flag and at least one role id; for
                // example, a user with no roles reads false even after IsActive = true, because
                // the setter only flips IsInactive.
                if (IsInactive)
                    return false;

                return RoleIds.Any();
            }
            set
            {
                IsInactive = !value;
            }
        }

        public IPrincipal Principal
        {
            get { return _principal; }
        }

        /// <summary>
        /// Goes through the SystemRoleId map, so this is false whenever that map lacks
        /// DefaultAdminRole, even if the matching id is in RoleIds.
        /// </summary>
        public Boolean IsAdministrator => this.IsInRole(SystemRoleId.DefaultAdminRole);

        public IList<int> RoleIds
        {
            // Returns the live tracking collection, so adding or removing ids here is what the
            // save hooks later turn into UserRole inserts and deletes.
            get { return _roleIdTrackingCollection; }
        }

        public IEnumerable<SystemRoleId> SystemRoles
        {
            // The query is lazy, so each enumeration rereads the map and the current role ids; a
            // SystemRoleId appears only if its mapped database id is currently held.
            get
            {
                // overlap with IsInRole(SystemRoleId role) code

                return GetSystemRoleIdMap()
                            .Where(m => this._roleIdTrackingCollection.Contains(m.Value))
                            .Select(k => k.Key);
            }
        }

        public bool IsInRole(SystemRoleId role)
        {
            int dbRoleId;
            // False when the role is not in the map, for example when the UserRole rows were
            // loaded without their Role, even if the id is present.
            return GetSystemRoleIdMap().TryGetValue(role, out dbRoleId) && this._roleIdTrackingCollection.Contains(dbRoleId);
        }

        public String DecodedMydotIdentity { get; set; }

        #region IUser Members

        public string Name
        {
            // Name is the UserName column, so it is null until that column is set.
            get { return this.UserName; }
        }

        #endregion

        #region Identity implementation

        public string AuthenticationType
        {
            get { return "Custom Authentication"; }
        }

        #endregion

        public ISAPIUser Clone()
        {
            // Uses the protected copy constructor, so the clone gets its own role id collection
            // and map instead of sharing the source's.
            return new User(this);
        }


        #region ILoadExecutor Members
        public void OnLoaded()
        {
            // Reading UserRole may trigger lazy loading; the rebuilt collection holds each RoleId
            // once and replaces any earlier collection, discarding ids added before load.
            this._roleIdTrackingCollection = new IdTrackingCollection(this.UserRole.Select(r => r.RoleId).Distinct());
            this.RefreshSystemRoleIdMap();
        }

        public void OnTrackedByContext()
        {
            // Only marks the map stale; the refresh itself waits for the next GetSystemRoleIdMap
            // call.
            this._canRefreshSystemRoleMap = true;
        }
        #endregion

        IDictionary<SystemRoleId, int> GetSystemRoleIdMap()
        {
            // While the flag is set, a refresh is tried on every call, and the map returned may
            // still be the old or empty one if no Role rows are loaded.
            if (this._canRefreshSystemRoleMap)
            {
                this.RefreshSystemRoleIdMap();
            }
            return this._systemRoleIdMap;
        }

        void RefreshSystemRoleIdMap()
        {
            // Skips the rebuild when no UserRole row has a loaded Role, leaving the existing map
            // and the flag unchanged so a later call can retry.
            if (this.UserRole != null && this.UserRole.Any(ur => ur.Role != null))
            {
                this._systemRoleIdMap.Clear();
                // Rows whose Role has no SystemRoleId are dropped; for example, roles (RecordID 5,
                // SystemRoleId set) and (RecordID 9, no SystemRoleId) give a one-entry map
                // pointing to 5, after duplicates are removed by UserRoleComparer.
                var roleMap = this.UserRole?.Where(ur => ur.Role?.SystemRoleId.HasValue??false)
                                             .Distinct(new UserRoleComparer())
                                             .Select(ur => new KeyValuePair<SystemRoleId, int>(ur.Role.SystemRoleId.Value, ur.Role.RecordID));
                this._systemRoleIdMap.AddRange(roleMap);
                // Cleared only after a rebuild, so a map built from loaded roles is not rebuilt
                // again unless OnTrackedByContext runs again.
                this._canRefreshSystemRoleMap = false;
            }
        }

        public override void PrepareForInsert()
        {
            // Base preparation runs first, then UserRole rows are added for newly added role ids
            // so they are saved with the user.
            base.PrepareForInsert();

            this.PrepareAddedRoles();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            this.PrepareAddedRoles();
        }

        protected User(User source) : this()
        {
            // The tracking collection and map are copied into new instances so the two users can
            // change roles independently; reading the source map may refresh the source first.
            CopyEntity(source);

            this._roleIdTrackingCollection = new IdTrackingCollection(source._roleIdTrackingCollection);
            this._systemRoleIdMap = new Dictionary<SystemRoleId, int>(source.GetSystemRoleIdMap());
            // The clone never refreshes its map on its own until OnTrackedByContext runs on it.
            this._canRefreshSystemRoleMap = false;
        }

        internal User(IdTrackingCollection roleIds, Dictionary<SystemRoleId, int> systemRoleMap) : this()
        {
            // Null arguments fall back to empty containers, so the role checks never see null; the
            // refresh flag is off, so the supplied map is used as given.
            this._roleIdTrackingCollection = roleIds ?? new IdTrackingCollection();
            this._systemRoleIdMap = systemRoleMap ?? new Dictionary<SystemRoleId, int>();
            this._canRefreshSystemRoleMap = false;
        }

        internal void SetAuthenticated(bool authenticated)
        {
            // The only writer of _isAuthenticated; IsAuthenticated reads it back.
            this._isAuthenticated = authenticated;
        }

        /// <summary>
        /// Specify whether the user was successfully authenticated
        /// </summary>
        private bool _isAuthenticated;

        /// <summary>
        /// Holds identitiy information about the user. Extension of IIdentity
        /// </summary>
        private GenericPrincipal _principal;

        private void PrepareAddedRoles()
        {
            // Each added id gets a new UserRole row unless one already exists, so a repeated
            // prepare does not create duplicate rows; UserId takes whatever Id holds at that
            // moment.
            foreach (var roleId in this._roleIdTrackingCollection.Added)
            {
                if (this.UserRole.All(r => r.RoleId != roleId))
                {
                    var userRole = new UserRole { UserId = this.Id, RoleId = roleId };
                    this.UserRole.Add(userRole);
                }
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            IList<IPersistable> userRowsToDelete = new List<IPersistable>();
            foreach (var roleId in this._roleIdTrackingCollection.Removed)
            {
                // Single throws when a removed id has no matching UserRole row or more than one,
                // so the roles must be loaded before this runs.
                userRowsToDelete.Add(this.UserRole.Single(r => r.RoleId == roleId));
            }

            // The change list carries no inserts, only the role rows to delete, and is merged into
            // the base update list.
            var userRolesToDeleteChangeList = new ChangeList<IPersistable>(Enumerable.Empty<IPersistable>(), userRowsToDelete);
            return base.GetChangeListForUpdate().MergeWith(userRolesToDeleteChangeList);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            List<IPersistable> userRelated = new List<IPersistable>();
            // This override adds only UserRole rows for deletion alongside the user; it does not
            // add LoginSession, UserData or UserPreferences rows.
            userRelated.AddRange(this.UserRole);
            var userUserRole = new ChangeList<IPersistable>(Enumerable.Empty<IPersistable>(), userRelated);
           
            return base.GetChangeListForDelete().MergeWith(userUserRole);
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // ToList takes a snapshot, so later changes to UserRole do not alter the attach list
            // being returned.
            IEnumerable<IPersistable> userRoles = this.UserRole.ToList();
            return base.GetListForAttach().Concat(userRoles);
        }

        public bool IsAuthenticated
        {
            get { return this._isAuthenticated; }
        }

		/// <summary>
        /// Specify whether the UID will be supplied by the client or generated by the server on insert
        /// </summary>
        public bool UseSuppliedUid { get; set; }

        /// <summary>
        /// A plain flag with no link to IsAdministrator or the role map; it is not persisted by any
        /// setter here.
        /// </summary>
        public bool IsOnlineAdministrator { get; set; }

    } // Class

}
