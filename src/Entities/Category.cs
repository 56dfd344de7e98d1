/*
 * Holds one category row of the "Category" table as an Entity Framework Core entity that reports
 * its own changes. Each mapped scalar setter compares the new value with the old one, raises
 * PropertyChanging, stores the value, raises PropertyChanged, and then asks the injected
 * change-detection service to run. The child collections are NotifyingHashSets whose attach and
 * detach callbacks keep each child's Category back-reference in step. The one-to-one CategoryCache
 * link is kept in step from both sides. The lazy loader, load invoker and change-detection service
 * come from the constructor or from SetServices, and ClearServices removes them. The ISAPICategory
 * members map API names onto the stored columns, and Clone and CreateFromDynamic build new
 * instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.Utilities.Context;
 
 
 
// ReSharper disable RedundantPropertyType
// ReSharper disable RedundantLazyPropertyUsingFlag
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMemberHiding.Global
// ReSharper disable VirtualMemberNeverOverriden.Global
// ReSharper disable RedundantNameQualifier
namespace VALNEVIK.Huxley.BusinessLayer.Entities 
{
    [Serializable]
    [System.ComponentModel.DataAnnotations.Schema.Table("Category")]
 
    public class Category : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPICategory
    {
 
        /// <summary>
        /// Reads the backing field directly, so no lazy load or event is involved.
        /// </summary>
        int IEntityServices.RealId
        {
            get { return _RecordID; }
        }
 
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
 
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void SendPropertyChanging()
        {
            // The null check lets this run with no subscribers; the same shared args object is
            // sent for every property rather than naming the one about to change.
            if (PropertyChanging != null)
                PropertyChanging(this, emptyChangingEventArgs);
        }
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
 
        private int _RecordID;
 
        private byte[] _ChangeCtr;
 
        private string _CategoryName;
 
        private string _CategoryDescription;
 
        private string _CategoryNumber;
 
        private bool _IsInactive;
 
        private Nullable<System.Guid> _UID;
 
        private System.DateTime _LastModified;
        /// <summary>
        /// Navigation fields are returned by the getters below only after the lazy loader and load
        /// invoker, when present, have acted.
        /// </summary>
        private ICollection<BusinessEvent> _BusinessEvent;
 
        private ICollection<CategoryRegister> _CategoryRegister;
 
        private CategoryCache _CategoryCache;

        private ICollection<CategoryBalance> _CategoryBalance;
 
        [System.NonSerialized]
		protected   Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
 
        [System.NonSerialized]
        protected ILoadInvoker _LoadInvoker;
 
        [System.NonSerialized]
		protected IForceDetectChanges _ForceDetectChanges;
 
        /// <summary>
        /// One static instance is reused by every Category for every changing notification, so
        /// nothing is allocated per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
 
        /// <summary>
        /// Runs on every constructor path, including the two-argument and copy constructors, so
        /// values assigned later replace the generated UID and LastModified.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid(); //Generate a Guid for entities
            _LastModified = DateUtility.NowForServices();
 
            // OnPropertyChangedEvent is supplied by the base class; subscribing here means every
            // later SendPropertyChanged reaches it.
            PropertyChanged += OnPropertyChangedEvent;
        }
 
        /// <summary>
        /// Entities have to have a default constructor
        /// </summary>
        public Category()
        {
 
            // Passing the callbacks means adding a child to the set calls attach_BusinessEvent,
            // which points the child's Category at this instance.
            _BusinessEvent = new NotifyingHashSet<BusinessEvent>(this, attach_BusinessEvent, detach_BusinessEvent);
 
            _CategoryRegister = new NotifyingHashSet<CategoryRegister>(this, attach_CategoryRegister, detach_CategoryRegister);
 
            // The one-to-one cache starts empty; it is only linked through the CategoryCache
            // setter.
            _CategoryCache =  null;

            _CategoryBalance = new NotifyingHashSet<CategoryBalance>(this, attach_CategoryBalance, detach_CategoryBalance);
 
            OnCreated();
        }
 
        /// <summary>
        /// Only two services arrive here; _ForceDetectChanges stays null until SetServices fills
        /// it, so until then setters raise events but trigger no detection.
        /// </summary>
        public Category(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
 
        [Mapped]
        [Key]
		[System.ComponentModel.DataAnnotations.Schema.Column("RecordID")]
 
        public int RecordID {
            get { return _RecordID; }
            set
            {
                // Assigning an equal value raises no events and triggers no detection.
                if (_RecordID != value)
                {
                    SendPropertyChanging();
                    _RecordID = value;
                    SendPropertyChanged(@"RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
        [Timestamp]
		[System.ComponentModel.DataAnnotations.Schema.Column("ChangeCtr")]
 
        public byte[] ChangeCtr {
            get { return _ChangeCtr; }
            set
            {
                // Arrays compare by reference, so a new array with the same bytes still counts as
                // a change and fires both events.
                if (_ChangeCtr != value)
                {
                    SendPropertyChanging();
                    _ChangeCtr = value;
                    SendPropertyChanged(@"ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
        [StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("CategoryName")]
 
        public string CategoryName {
            get { return _CategoryName; }
            set
            {
                // String inequality compares by value, so assigning an equal string from another
                // instance does nothing.
                if (_CategoryName != value)
                {
                    SendPropertyChanging();
                    _CategoryName = value;
                    SendPropertyChanged(@"CategoryName");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
        [StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("CategoryDescription")]
 
        public string CategoryDescription {
            get { return _CategoryDescription; }
            set
            {
                if (_CategoryDescription != value)
                {
                    SendPropertyChanging();
                    _CategoryDescription = value;
                    SendPropertyChanged(@"CategoryDescription");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
        [StringLength(255)]
		[System.ComponentModel.DataAnnotations.Schema.Column("CategoryNumber")]
 
        public string CategoryNumber {
            get { return _CategoryNumber; }
            set
            {
                if (_CategoryNumber != value)
                {
                    SendPropertyChanging();
                    _CategoryNumber = value;
                    SendPropertyChanged(@"CategoryNumber");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("IsInactive")]
        public bool IsInactive {
            get { return _IsInactive; }
            set
            {
                if (_IsInactive != value)
                {
                    SendPropertyChanging();
                    _IsInactive = value;
                    SendPropertyChanged(@"IsInactive");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("UID")]
 
        public Nullable<System.Guid> UID {
            get { return _UID; }
            set
            {
                // Lifted Guid comparison treats two nulls as equal, so setting null over null is
                // ignored.
                if (_UID != value)
                {
                    SendPropertyChanging();
                    _UID = value;
                    SendPropertyChanged(@"UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
		[System.ComponentModel.DataAnnotations.Schema.Column("LastModified", TypeName="datetime")]
 
        public System.DateTime LastModified {
            get { return _LastModified; }
            set
            {
                if (_LastModified != value)
                {
                    // Values outside the SQL Server datetime range throw before any event fires,
                    // leaving the field unchanged; for example, DateTime.MinValue is rejected.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                    {
                        throw new HuxleyDataException(ExceptionCodes.HuxleyDataInvalidDate, "Invalid Date", value);
                    }
                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged(@"LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }
 
        [Mapped]
		public ICollection<BusinessEvent> BusinessEvent {
            get
            {
                // The lazy loader is asked to load on every read, not only the first; the load
                // invoker then receives whatever collection the field holds at that moment.
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, @"BusinessEvent");
 
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_BusinessEvent);
 
                return _BusinessEvent;
            }
 
            set
            {
                // The setter stores any ICollection without a change check and raises no property
                // events.
                _BusinessEvent = value;
 
                // A replacement NotifyingHashSet is given this entity's services; other collection
                // types are stored without them.
                if (value is NotifyingHashSet<BusinessEvent>)
                    ((NotifyingHashSet<BusinessEvent>)value).InjectEntityServices(this);
 
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
 
        [Mapped]
		public ICollection<CategoryRegister> CategoryRegister {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, @"CategoryRegister");
 
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_CategoryRegister);
 
                return _CategoryRegister;
            }
 
            set
            {
                _CategoryRegister = value;
 
                if (value is NotifyingHashSet<CategoryRegister>)
                    ((NotifyingHashSet<CategoryRegister>)value).InjectEntityServices(this);
 
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
 
        /// <summary>
        /// Same load sequence as the collection getters, but the load invoker may receive null when
        /// no cache is linked.
        /// </summary>
        [Mapped]
		public CategoryCache CategoryCache {
            get
            {
                if (_LazyLoader != null)
					_LazyLoader.Load(this, @"CategoryCache");
 
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_CategoryCache);
 
                return _CategoryCache;
            }
 
            set
            {
                // Reference equality is used, so only assigning a different object, or null over
                // an existing one, does any work.
                CategoryCache _oldValue = _CategoryCache;
                if (!ReferenceEquals(_oldValue, value))
                {
                    SendPropertyChanging();
 
                    if (_oldValue != null)
                    {
                        // The field is cleared before the old cache's back-reference, so if that
                        // assignment comes back into this setter it finds null equals null and
                        // returns.
                        _CategoryCache = null;
                        _oldValue.Category = null;
                    }
                    _CategoryCache = value;
 
                    if (value != null)
                    {
                        // Sets the reverse side so the new cache points at this category.
                        value.Category = this;
                    }
 
                    SendPropertyChanged(@"CategoryCache");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
		public ICollection<CategoryBalance> CategoryBalance {
            get
            {
                if (_LazyLoader != null)
                    _LazyLoader.Load(this, @"CategoryBalance");
 
                if (_LoadInvoker != null)
                    _LoadInvoker.Invoke(_CategoryBalance);
 
                return _CategoryBalance;
            }
 
            set
            {
                _CategoryBalance = value;
 
                if (value is NotifyingHashSet<CategoryBalance>)
                    ((NotifyingHashSet<CategoryBalance>)value).InjectEntityServices(this);
 
                ((IEntityServices)this).ForceDetectChanges();
            }
        }
 
        #region Association Event Handlers
 
        /// <summary>
        /// Only PropertyChanging is raised here; the set itself reports the membership change.
        /// </summary>
        private void attach_BusinessEvent(BusinessEvent entity)
        {
            SendPropertyChanging();
            entity.Category = this;
        }
 
        private void detach_BusinessEvent(BusinessEvent entity)
        {
            SendPropertyChanging();
            // Detaching clears the child's back-reference rather than deleting the child.
            entity.Category = null;
        }
 
        private void attach_CategoryRegister(CategoryRegister entity)
        {
            SendPropertyChanging();
            entity.Category = this;
        }
 
        private void detach_CategoryRegister(CategoryRegister entity)
        {
            SendPropertyChanging();
            entity.Category = null;
        }

        private void attach_CategoryBalance(CategoryBalance entity)
        {
            SendPropertyChanging();
            entity.Category = this;
        }
 
        private void detach_CategoryBalance(CategoryBalance entity)
        {
            SendPropertyChanging();
            entity.Category = null;
        }
        #endregion
 
 
 
        /// <summary>
        /// Each factory is called only when its field is empty, so services given to the
        /// constructor are kept and repeated calls change nothing.
        /// </summary>
        void IEntityServices.SetServices(Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker,
            Func<IForceDetectChanges> forceDetectChanges)
        {
            if (this._LazyLoader == null)
                this._LazyLoader = lazyLoader();
 
            if (this._LoadInvoker == null)
                this._LoadInvoker = loadInvoker();
 
            if (this._ForceDetectChanges == null)
                this._ForceDetectChanges = forceDetectChanges();
        }
 
        /// <summary>
        /// After this, navigation getters return the fields without loading and setters skip change
        /// detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
 
        void IEntityServices.ForceDetectChanges()
        {
            // Without a service this is a no-op, which is why setters can call it unconditionally.
            if (this._ForceDetectChanges != null)
            {
                this._ForceDetectChanges.ForceDetectChanges();
            }
        }
 
        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so the reset to 0 raises no events and triggers no
            // detection.
            _RecordID = default(int);
        }
 
        #region ISAPICategory Helpers
 
        /// <summary>
        /// Public for the Service API
        /// </summary>
        public override int Id
        {
            // Reads through the property, so it returns the same value as RecordID.
            get { return RecordID; }
        }
 
        [MapPropertyFrom("CategoryNumber")]
        public string Identifier
        {
            get { return CategoryNumber; }
            // Goes through the CategoryNumber setter, so events name "CategoryNumber", not
            // "Identifier".
            set { CategoryNumber = value; }
        }
 
        [MapPropertyFrom("IsInactive")]
        public bool IsActive
        {
            // Inverts the stored flag: IsInactive false reads as IsActive true, and setting
            // IsActive to true stores IsInactive false through its setter.
            get { return !IsInactive; }
            set { IsInactive = !value; }
        }
 
        [MapPropertyFrom("CategoryName")]
        public string Name
        {
            get { return CategoryName; }
            set { CategoryName = value; }
        }
 
        [MapPropertyFrom("CategoryDescription")]
        public string Description
        {
            get { return CategoryDescription; }
            set { CategoryDescription = value; }
        }
 
        /// <summary>
        /// this() runs first, so the copy starts with fresh empty collections, a new UID and a
        /// current LastModified before CopyEntity runs.
        /// </summary>
        protected Category(Category source) : this()
        {
            CopyEntity(source);
        }
 
        #endregion
 
        public ISAPICategory Clone()
        {
            // Returns a Category typed as ISAPICategory built by the copy constructor.
            return new Category(this);
        }
 
 
        /// <summary>
        /// Fields are set directly, so no events fire, the LastModified range check is skipped and
        /// no detection runs; navigations stay as the constructor left them.
        /// </summary>
        internal static Category CreateFromDynamic(dynamic category)
        {
            Category hnyCategory = new Category();
 
            // Each member is bound at run time, so a missing member or an incompatible type throws
            // a RuntimeBinderException at that line.
            hnyCategory._CategoryDescription = category.CategoryDescription;
            hnyCategory._CategoryName = category.CategoryName;
            hnyCategory._CategoryNumber = category.CategoryNumber;
            hnyCategory._ChangeCtr = category.ChangeCtr;
            hnyCategory._IsInactive = category.IsInactive;
            hnyCategory._RecordID = category.RecordID;
            hnyCategory._UID = category.UID;
            hnyCategory._LastModified = category.LastModified;
 
            return hnyCategory;
        }
 
        public bool UseSuppliedUid { get; set; }
    } // End Class
} // End Namespace
