/*
 * Defines the stored record of a user's login: the session GUID, the user's id, and the created
 * and last-accessed times, plus a navigation to the User entity. Each mapped setter does nothing
 * when the value is unchanged. Otherwise it raises PropertyChanging with an empty name, stores the
 * value, raises PropertyChanged with the property name, and asks the injected change-detection
 * service to detect changes. The lazy loader, load invoker and change-detection service come from
 * a constructor or from IEntityServices.SetServices and are dropped by ClearServices. The IUser
 * constructor builds a fresh session. A second cached user reference, separate from the
 * navigation, backs ILoginSession.User and is refreshed only by UpdateCachedUser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// There are no comments for Huxley.BusinessLayer.Apps.LoginSession in the schema.
    /// </summary>
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("LoginSession")]
    public class LoginSession : VALNEVIK.Huxley.BusinessLayer.Core.BusinessObject, VALNEVIK.Huxley.Utilities.Context.IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, VALNEVIK.Huxley.Utilities.Context.IEntityServices, VALNEVIK.Huxley.API.Entities.ILoginSession
    {
        /// <summary>
        /// The events are marked with field: NonSerialized so that their subscribers are not
        /// serialized along with the entity.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private int _RecordID;
        private byte[] _ChangeCtr;
        private System.Guid _SessionId;
        private int _UserId;
        private System.DateTime _Created;
        private System.Nullable<System.DateTime> _LastAccessed;
        /// <summary>
        /// Navigation to the owning User; the User setter keeps _UserId in step with it.
        /// </summary>
        private VALNEVIK.Huxley.BusinessLayer.Entities.User _User;
        /// <summary>
        /// The three service references are NonSerialized, so after deserialization they stay null
        /// until SetServices runs. Until then, setters raise events but skip change detection, and
        /// the User getter returns the field without loading.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Distinct from _User: this is the value read through ILoginSession.User, and only the
        /// IUser constructor and UpdateCachedUser assign it.
        /// </summary>
        private VALNEVIK.Huxley.API.Entities.IUser _user;

        public LoginSession()
        {
            _User = null;
        }

        /// <summary>
        /// Only the loader and invoker are taken here; the change-detection service stays null
        /// until SetServices supplies it.
        /// </summary>
        public LoginSession(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        [MappedAttribute]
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
                // The equality guard means assigning the current value raises no events and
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

        /// <summary>
        /// Timestamp marks ChangeCtr as the row-version concurrency token for Entity Framework
        /// Core.
        /// </summary>
        [MappedAttribute]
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
                // On byte arrays != compares references, so assigning a different array with the
                // same bytes still counts as a change and raises the events.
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
        [Column("SessionId")]
        public System.Guid SessionId
        {
            get
            {
                return _SessionId;
            }
            set
            {
                if (_SessionId != value)
                {
                    SendPropertyChanging();
                    _SessionId = value;
                    SendPropertyChanged("SessionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("UserId")]
        public int UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId != value)
                {
                    SendPropertyChanging();
                    _UserId = value;
                    SendPropertyChanged("UserId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("Created", TypeName = "datetime")]
        public System.DateTime Created
        {
            get
            {
                return _Created;
            }
            set
            {
                if (_Created != value)
                {
                    // Values outside the SQL datetime range throw before any event is raised, so
                    // the field keeps its old value. For example, DateTime.MinValue (year 1) is
                    // below the lower limit and is rejected.
                    if (value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.InvalidDateId, "Invalid Date", new object[] {value});
                    }
                    SendPropertyChanging();
                    _Created = value;
                    SendPropertyChanged("Created");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// There are no comments for Huxley.BusinessLayer.Apps.LoginSession.LastAccessed in the schema.
        /// </summary>
        [MappedAttribute]
        [Column("LastAccessed", TypeName = "datetime")]
        public System.Nullable<System.DateTime> LastAccessed
        {
            get
            {
                return _LastAccessed;
            }
            set
            {
                if (_LastAccessed != value)
                {
                    // Null skips the range check and simply clears LastAccessed.
                    if (value.HasValue)
                    {
                        if (value.Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value || value.Value > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                        {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.InvalidDateId, "Invalid Date", new object[] {value});
                        }
                    }
                    SendPropertyChanging();
                    _LastAccessed = value;
                    SendPropertyChanged("LastAccessed");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        public VALNEVIK.Huxley.BusinessLayer.Entities.User User
        {
            get
            {
                // The loader may fill _User from the store before the invoker is handed the loaded
                // value; with neither service set, the getter returns whatever the field holds.
                _LazyLoader?.Load(this, "User");
                _LoadInvoker?.Invoke(_User);
                return _User;
            }
            set
            {
                VALNEVIK.Huxley.BusinessLayer.Entities.User oldValue = _User;
                // Reference comparison: assigning the same User instance does nothing.
                if (oldValue != value)
                {
                    SendPropertyChanging();
                    // _User is cleared before the old user's collection is changed, so this
                    // session no longer points at the old user while Remove runs.
                    if (oldValue != null)
                    {
                        _User = null;
                        oldValue.LoginSession.Remove(this);
                    }

                    _User = value;

                    if (value != null)
                    {
                        value.LoginSession.Add(this);
                        // The foreign key is written to the field, not through the UserId setter,
                        // so only a "User" change event is raised. A User whose RealId is still 0
                        // leaves _UserId at 0.
                        _UserId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _UserId = 0;
                    }
                    SendPropertyChanged("User");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// One shared args instance with an empty property name serves every PropertyChanging
        /// notification, so handlers are never told which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        protected virtual void SendPropertyChanging()
        {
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

        #region IEntityServices

        /// <summary>
        /// Each factory is called only when its service is still null, so services passed to the
        /// constructor are never replaced by this call.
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
        /// After clearing, setters still raise events but no longer trigger change detection, and
        /// the User getter stops loading.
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
        /// Writes the key field directly, so no events fire and no change detection runs.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = default(int);
        }

        /// <summary>
        /// Returns the raw key; the User setter reads this from the User to fill _UserId.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }
        #endregion

        /// <summary>
        /// Does not chain to the parameterless constructor. A null user throws at user.Id, and an
        /// IUser that is not a User instance makes the cast throw InvalidCastException.
        /// </summary>
        public LoginSession(VALNEVIK.Huxley.API.Entities.IUser user)
        {
            _user = user;
            UserId = user.Id;
            ((User)user).SetAuthenticated(true);
            // LastAccessed is copied from Created, so both hold the same instant when the session
            // starts.
            Created = DateUtility.NowForServices();
            LastAccessed = Created;
            SessionId = Guid.NewGuid();
        }

        public override int Id { get { return RecordID; } }

        /// <summary>
        /// Returns the cached _user, not the User navigation, so a session created without the
        /// IUser constructor returns null here until UpdateCachedUser runs.
        /// </summary>
        VALNEVIK.Huxley.API.Entities.IUser VALNEVIK.Huxley.API.Entities.ILoginSession.User
        {
            get { return _user; }
        }

        /// <summary>
        /// Needed to allow LoginSession.User to be set programmatically. If the User has been updated, we need to ensure that the
        /// cached _user object matches what we're about to upsert in the database
        /// </summary>
        public void UpdateCachedUser()
        {
            // Reading User runs the lazy loader and invoker first, so the cache receives the
            // loaded navigation value.
            _user = User;
        }

        public DateTime LastHeartbeat
        {
            // A null LastAccessed yields DateTime.MinValue instead of throwing.
            get { return LastAccessed.GetValueOrDefault(DateTime.MinValue); }
        }
    }
}
