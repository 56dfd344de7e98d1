/*
 * Maps a business event template to the BusinessEventTemplate table, keeping scalar columns, three
 * lazily loaded references and a set of EventTemplateProperty rows. Every mapped setter raises
 * PropertyChanging and PropertyChanged and then asks an injected service to force change
 * detection. Named values live in a tracking dictionary of PropertyObject entries. OnLoaded
 * rebuilds that dictionary from the stored rows, and the Prepare methods turn it back into rows.
 * Those rows are queued in per-instance insert, update and delete change lists, and the
 * change-list getters return them merged with the base class's lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Marked serializable, but the references, services and events are NonSerialized. A
    /// deserialized copy keeps its ids and scalar values but has no loaders, no subscribers and
    /// null reference fields.
    /// </summary>
    [Serializable]
    [Table("BusinessEventTemplate")]
    public class BusinessEventTemplate : BusinessObject, IBusinessEntity, IEntityServices, ISAPIBusinessEventTemplate
    {
        #region members protected fields

        /// <summary>
        /// Primary key value. RealId and Id read it, and ResetEntityId writes it directly to 0.
        /// </summary>
        protected Int32 _RecordID;
        /// <summary>
        /// Discriminator. The constructor fixes it at 1, and the Type setter rejects every other
        /// value, so it never changes afterwards.
        /// </summary>
        protected int _Type;

        #endregion

        #region members backing fields

        /// <summary>
        /// Row version used by [Timestamp] for concurrency checks.
        /// </summary>
        byte[] _ChangeCtr;
        DateTime _DateCreated;
        String _Description;
        String _Memo;
        Int32? _OnlinePaymentMethod;
        Int32? _CategoryId;
        Int32? _ForeignCurrencyId;
        String _ForeignCurrencyCode;
        Int32? _SessionId;
        bool _DateOccurredIs13Period;
        String _Text01;
        String _Text02;
        String _Text03;
        bool _TaxInclusiveAmounts;
        Boolean? _SaveChanges;
        bool? _TaxablePaymentsReporting;

        #endregion

        #region references backing fields

        /// <summary>
        /// Reference backing fields. The constructor sets them to null and the private reference
        /// properties fill them.
        /// </summary>
        [NonSerialized]
        Category _Category;
        [NonSerialized]
        Currency _Currency;
        [NonSerialized]
        Session _Session;

        #endregion

        #region collections backing fields

        /// <summary>
        /// The constructor creates this as a NotifyingHashSet wired to the attach and detach
        /// callbacks below. The collection setter can later replace it with any ICollection.
        /// </summary>
        ICollection<EventTemplateProperty> _EventTemplateProperty;

        #endregion

        #region services

        /// <summary>
        /// Services are null until a constructor or SetServices supplies them. Every use is guarded
        /// by a null check, so a detached instance works without lazy loading or change detection.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #endregion

        #region extensibility

        /// <summary>
        /// Subscribes the class's own OnPropertyChangedEvent handler before assigning values, so
        /// that handler also sees the initial DateCreated and SaveChanges changes. SaveChanges goes
        /// from null to false, which counts as a change.
        /// </summary>
        private void OnCreated()
        {
            PropertyChanged += OnPropertyChangedEvent;
            DateCreated = DateUtility.NowForServices();
            SaveChanges = false;
        }

        #endregion

        #region constructors

        /// <summary>
        /// Creates the collection before OnCreated runs, so the collection is never null on a new
        /// instance. No services exist yet, so the ForceDetectChanges calls made by OnCreated do
        /// nothing.
        /// </summary>
        public BusinessEventTemplate()
        {
            this._Category = null;
            this._Currency = null;
            this._Session = null;
            this._EventTemplateProperty = new NotifyingHashSet<EventTemplateProperty>(this, attach_EventTemplateProperty, detach_EventTemplateProperty);
            _Type = 1;
            OnCreated();
        }

        /// <summary>
        /// Runs the default constructor first, so OnCreated finishes before the loaders are stored.
        /// No forced change detection is available here; it only arrives through SetServices.
        /// </summary>
        public BusinessEventTemplate(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region friendly properties

        /// <summary>
        /// Every mapped setter follows the same order. It returns early when the value is equal,
        /// otherwise raises PropertyChanging, assigns, raises PropertyChanged with the property
        /// name, then forces change detection. Assigning an equal value raises no events.
        /// </summary>
        [MappedAttribute]
        [Key]
        [Column("RecordID")]
        public Int32 RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                if (this._RecordID != value)
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }


        /// <summary>
        /// The comparison is by array reference, not contents. A new array with identical bytes
        /// still counts as a change and raises both events.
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
        /// Assigning the current value 1 does nothing. Any other value throws HuxleyDataException
        /// before any notification, which keeps the discriminator fixed.
        /// </summary>
        [MappedAttribute]
        [Column("Type")]
        public int Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    throw new HuxleyDataException(ExceptionCodes.Internal_InvalidValue, "Invalid Discriminator Value", value);
                }
            }
        }

        [MappedAttribute]
        [Column("DateCreated", TypeName = "datetime")]
        public DateTime DateCreated
        {
            get
            {
                return _DateCreated;
            }
            set
            {
                if (_DateCreated != value)
                {
                    // The bounds are those of SQL Server datetime. A value outside them, such as
                    // DateTime.MinValue, throws before any notification and leaves the old date in
                    // place. The check runs only when the value differs.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                    {
                        throw new HuxleyDataException(ExceptionCodes.Date_Invalid, "Invalid Date", value);
                    }

                    SendPropertyChanging();
                    _DateCreated = value;
                    SendPropertyChanged("DateCreated");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// StringLength is only an annotation. The setter accepts longer strings and leaves length
        /// checks to validation or the database.
        /// </summary>
        [MappedAttribute]
        [StringLength(255)]
        [Column("Description")]
        public String Description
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

        [MappedAttribute]
        [StringLength(255)]
        [Column("Memo")]
        public String Memo
        {
            get
            {
                return _Memo;
            }
            set
            {
                if (_Memo != value)
                {
                    SendPropertyChanging();
                    _Memo = value;
                    SendPropertyChanged("Memo");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("OnlinePaymentMethod")]
        public Int32? OnlinePaymentMethod
        {
            get
            {
                return _OnlinePaymentMethod;
            }
            set
            {
                if (_OnlinePaymentMethod != value)
                {
                    SendPropertyChanging();
                    _OnlinePaymentMethod = value;
                    SendPropertyChanged("OnlinePaymentMethod");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("CategoryId")]
        public Int32? CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                if (_CategoryId != value)
                {
                    SendPropertyChanging();
                    _CategoryId = value;
                    SendPropertyChanged("CategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("ForeignCurrencyId")]
        public Int32? ForeignCurrencyId
        {
            get
            {
                return _ForeignCurrencyId;
            }
            set
            {
                if (_ForeignCurrencyId != value)
                {
                    SendPropertyChanging();
                    _ForeignCurrencyId = value;
                    SendPropertyChanged("ForeignCurrencyId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// As with the other strings, the length of 3 is declared, not enforced by the setter.
        /// </summary>
        [MappedAttribute]
        [StringLength(3)]
        [Column("ForeignCurrencyCode")]
        public String ForeignCurrencyCode
        {
            get
            {
                return _ForeignCurrencyCode;
            }
            set
            {
                if (_ForeignCurrencyCode != value)
                {
                    SendPropertyChanging();
                    _ForeignCurrencyCode = value;
                    SendPropertyChanged("ForeignCurrencyCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("SessionId")]
        public Int32? SessionId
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
        [Column("DateOccurredIs13Period")]
        public bool DateOccurredIs13Period
        {
            get
            {
                return _DateOccurredIs13Period;
            }
            set
            {
                if (_DateOccurredIs13Period != value)
                {
                    SendPropertyChanging();
                    _DateOccurredIs13Period = value;
                    SendPropertyChanged("DateOccurredIs13Period");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("Text01")]
        public String Text01
        {
            get
            {
                return _Text01;
            }
            set
            {
                if (_Text01 != value)
                {
                    SendPropertyChanging();
                    _Text01 = value;
                    SendPropertyChanged("Text01");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("Text02")]
        public String Text02
        {
            get
            {
                return _Text02;
            }
            set
            {
                if (_Text02 != value)
                {
                    SendPropertyChanging();
                    _Text02 = value;
                    SendPropertyChanged("Text02");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [StringLength(255)]
        [Column("Text03")]
        public String Text03
        {
            get
            {
                return _Text03;
            }
            set
            {
                if (_Text03 != value)
                {
                    SendPropertyChanging();
                    _Text03 = value;
                    SendPropertyChanged("Text03");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("TaxInclusiveAmounts")]
        public bool TaxInclusiveAmounts
        {
            get
            {
                return _TaxInclusiveAmounts;
            }
            set
            {
                if (_TaxInclusiveAmounts != value)
                {
                    SendPropertyChanging();
                    _TaxInclusiveAmounts = value;
                    SendPropertyChanged("TaxInclusiveAmounts");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Nullable in the column, but OnCreated sets it to false, so new instances start at false
        /// rather than null.
        /// </summary>
        [MappedAttribute]
        [Column("SaveChanges")]
        public Boolean? SaveChanges
        {
            get
            {
                return _SaveChanges;
            }
            set
            {
                if (_SaveChanges != value)
                {
                    SendPropertyChanging();
                    _SaveChanges = value;
                    SendPropertyChanged("SaveChanges");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        [Column("TaxablePaymentsReporting")]
        public bool? TaxablePaymentsReporting
        {
            get
            {
                return _TaxablePaymentsReporting;
            }
            set
            {
                if (_TaxablePaymentsReporting != value)
                {
                    SendPropertyChanging();
                    _TaxablePaymentsReporting = value;
                    SendPropertyChanged("TaxablePaymentsReporting");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region reference friendly properties

        /// <summary>
        /// The reference getters first ask the lazy loader to load the navigation by name, then
        /// pass the field to the load invoker, then return the field. With neither service set,
        /// they return whatever the field holds.
        /// </summary>
        [MappedAttribute]
        private Category Category
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Category");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Category);
                }
                return _Category;
            }
            set
            {
                if (_Category != value)
                {
                    SendPropertyChanging();
                    _Category = value;
                    SendPropertyChanged("Category");
                    if (value != null)
                    {
                        // Writes the id field directly rather than through CategoryId, so no
                        // separate CategoryId notification is raised. A null reference clears the
                        // id.
                        _CategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _CategoryId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private Currency Currency
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Currency");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Currency);
                }
                return _Currency;
            }
            set
            {
                if (_Currency != value)
                {
                    SendPropertyChanging();
                    _Currency = value;
                    SendPropertyChanged("Currency");
                    if (value != null)
                    {
                        // The Currency reference drives ForeignCurrencyId, not a field named after
                        // Currency. ForeignCurrencyCode is not updated here.
                        _ForeignCurrencyId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ForeignCurrencyId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute]
        private Session Session
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "Session");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_Session);
                }
                return _Session;
            }
            set
            {
                if (_Session != value)
                {
                    SendPropertyChanging();
                    _Session = value;
                    SendPropertyChanged("Session");
                    if (value != null)
                    {
                        // Session follows the same pattern as Category: it copies the target's
                        // RealId into _SessionId, or null when the reference is cleared.
                        _SessionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SessionId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        #region collection friendly properties

        /// <summary>
        /// Reading the collection can trigger a lazy load of all property rows, so iterating it on
        /// a tracked entity may hit the database.
        /// </summary>
        [MappedAttribute]
        public ICollection<EventTemplateProperty> EventTemplateProperty
        {
            get
            {
                if (_LazyLoader != null)
                {
                    _LazyLoader.Load(this, "EventTemplateProperty");
                }
                if (_LoadInvoker != null)
                {
                    _LoadInvoker.Invoke(_EventTemplateProperty);
                }
                return _EventTemplateProperty;
            }
            set
            {
                // The replacement is stored without notifications. Only a NotifyingHashSet gets
                // this entity's services injected, and a collection of any other type gets none.
                _EventTemplateProperty = value;
                (value as NotifyingHashSet<EventTemplateProperty>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        #endregion

        #region collection change notifiers

        /// <summary>
        /// Sets the row's back-reference when it is added to the set. Only PropertyChanging is
        /// raised, with an empty name, and no PropertyChanged follows.
        /// </summary>
        private void attach_EventTemplateProperty(EventTemplateProperty entity)
        {
            SendPropertyChanging();
            entity.BusinessEventTemplate = this;
        }

        /// <summary>
        /// Clears the back-reference when a row is removed from the set.
        /// </summary>
        private void detach_EventTemplateProperty(EventTemplateProperty entity)
        {
            SendPropertyChanging();
            entity.BusinessEventTemplate = null;
        }

        #endregion

        #region INotifyPropertyChanging and INotifyPropertyChanged implementation

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region send

        /// <summary>
        /// Reuses the single static empty-name args instance, so one allocation serves every
        /// changing notification.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Allocates new args per call, because each carries the property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #endregion

        #region IEntityServices

        /// <summary>
        /// Fills only slots that are still null, and each factory is invoked only for its empty
        /// slot. Loaders passed to the constructor therefore survive, and replacing a service
        /// requires ClearServices first.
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
        /// Once cleared, lazy loading, load invocation and forced detection all become no-ops until
        /// SetServices runs again.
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
        /// Returns the raw key field, so it reads 0 for an instance whose key was never set or was
        /// reset.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return _RecordID;
            }
        }

        /// <summary>
        /// Writes the field directly, so no events are raised and no change detection is forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        #endregion

        #region EF CrM methods

        [System.NonSerialized]
        static readonly PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        #endregion


        #region ISAPIEntity Members


        public override int Id
        {
            get { return this.RecordID; }
        }

        #endregion

        #region ISAPIEventTemplate Members

        /// <summary>
        /// Lists type ids 1 through 11. This class's own discriminator is 1.
        /// </summary>
        [System.NonSerialized]
        public static IEnumerable<int> BusinessEventTemplate_TypeIds = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };


        /// <summary>
        /// Goes through the collection getter, so it can lazy load, and casts each row on
        /// enumeration.
        /// </summary>
        public IEnumerable<IDataPropertyBase> EventDataProperties
        {
            get
            {
                return this.EventTemplateProperty.Cast<IDataPropertyBase>();
            }
        }

        public IDictionary<string, PropertyObject> Properties
        {
            get { return this.PropertiesTrackingDictionary; }
        }

        /// <summary>
        /// Holds the named values keyed by name. OnLoaded fills it from rows, and
        /// CreateDbProperties reads it to build new rows.
        /// </summary>
        EntityTrackingDictionary<string, PropertyObject, PropertyObject> _properties = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
        public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
        {
            get { return _properties; }
        }

        #endregion

        #region ISAPIEntity.Copy Methods

        /// <summary>
        /// Copies base data, then clones the other instance's dictionary, then clones each property
        /// row into this collection. Reading other.EventTemplateProperty may lazy load on the
        /// source. Rows added to the set built by the default constructor pass through the attach
        /// callback.
        /// </summary>
        protected void Copy(BusinessEventTemplate other)
        {
            this.CopyEntity(other);
            this._properties = other._properties.Clone();

            foreach (EventTemplateProperty prop in other.EventTemplateProperty)
            {
                this.EventTemplateProperty.Add(prop.Clone());
            }
        }

        /// <summary>
        /// Delegates entirely to CopyInterface for the given type.
        /// </summary>
        public void Copy<T>(Huxley.Services.API.Events.ISAPIBusinessEvent other)
            where T : IBusinessObject
        {
            this.CopyInterface<T>(other);
        }

        /// <summary>
        /// The default constructor runs first, so the collection exists before Copy adds cloned
        /// rows to it. The new instance has no services, so its own getters do no lazy loading.
        /// </summary>
        public BusinessEventTemplate(BusinessEventTemplate other)
            : this()
        {
            Copy(other);
        }

        #endregion

        #region IAggregateRoot Members

        /// <summary>
        /// Rebuilds the dictionary from the loaded rows. It must run after the rows are available,
        /// or the dictionary stays empty.
        /// </summary>
        public virtual void OnLoaded()
        {
            this.CreatePropertiesFromDb();
        }

        /// <summary>
        /// Base preparation runs before the property rows are built, and the same order holds for
        /// update and delete.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            PreparePropertiesForInsert();
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            PreparePropertiesForUpdate();
        }

        public override void PrepareForDelete()
        {
            base.PrepareForDelete();
            PreparePropertiesForDelete();
        }

        /// <summary>
        /// These lists belong to the instance and nothing here clears them. Each Prepare call
        /// appends to whatever earlier calls added.
        /// </summary>
        private ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();
        public override IChangeList<IPersistable> GetChangeListForInsert()
        {
            IChangeList<IPersistable> changeList = base.GetChangeListForInsert();
            // Combines this entity's row changes with the base list through MergeWith.
            return _insertChangeList.MergeWith(changeList);
        }

        private ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            IChangeList<IPersistable> changeList = base.GetChangeListForUpdate();
            return _updateChangeList.MergeWith(changeList);
        }

        private ChangeList<IPersistable> _deleteChangeList = new ChangeList<IPersistable>();
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            IChangeList<IPersistable> changeList = base.GetChangeListForDelete();
            return _deleteChangeList.MergeWith(changeList);
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // The local list is always empty, so the result equals the base attach list.
            var attachList = new List<IPersistable>();
            return base.GetListForAttach().Concat(attachList);
        }

        #endregion

        #region IAggregateRoot Private Methods ************************************************************************

        private void CreatePropertiesFromDb()
        {
            // Tracking is off while the dictionary is filled, so values read from the database are
            // not recorded as edits. It is switched back on only after the loop finishes.
            this._properties.DisableTracking();
            foreach (var networkProperty in this.EventTemplateProperty)
            {
                // Rows whose conversion returns null are skipped. If two rows share a Name, the
                // indexer keeps the later one.
                var propertyObject = networkProperty.ToPropertyObject();
                if (propertyObject != null)
                {
                    this._properties[networkProperty.Name] = propertyObject;
                }
            }
            this._properties.EnableTracking();
        }


        /// <summary>
        /// Create a collection of properties to be persisted.
        /// This will create a new DB entry for each properties object in the properties collection.
        /// </summary>
        private IEnumerable<EventTemplateProperty> CreateDbProperties()
        {
            // This is an iterator, so nothing happens until it is enumerated. Each enumeration
            // creates fresh rows and adds them to the collection again, so callers must enumerate
            // it exactly once.
            foreach (var kvp in this._properties)
            {
                var dbObject = VALNEVIK.Huxley.BusinessLayer.Entities.EventTemplateProperty.CreateEventTemplateProperty(kvp.Key, kvp.Value);
                // Entries for which no row can be created are skipped, so the output may be
                // shorter than the dictionary.
                if (dbObject != null)
                {
                    this.EventTemplateProperty.Add(dbObject);
                    yield return dbObject;
                }
            }
        }

        private void PreparePropertiesForInsert()
        {
            IEnumerable<EventTemplateProperty> newprops = this.CreateDbProperties();
            // AddRange enumerates the iterator here, which is when the rows are created and
            // attached. For example, a dictionary with 2 entries adds 2 rows to both the
            // collection and the insert list.
            _insertChangeList.InsertList.AddRange(newprops.Cast<IPersistable>());
        }

        private void PreparePropertiesForUpdate()
        {
            // The snapshot of existing rows must be taken before CreateDbProperties adds new ones
            // to the same collection, or the new rows would also be queued for delete. With 3
            // stored rows and 2 dictionary entries, 3 rows are deleted and 2 inserted, and the
            // collection then holds all 5 objects.
            _updateChangeList.DeleteList.AddRange(this.EventTemplateProperty.Cast<IPersistable>());
            IEnumerable<EventTemplateProperty> newprops = this.CreateDbProperties();
            _updateChangeList.InsertList.AddRange(newprops.Cast<IPersistable>());
        }

        private void PreparePropertiesForDelete()
        {
            // Queues every current row, and the getter may lazy load them first. The dictionary is
            // left untouched.
            _deleteChangeList.DeleteList.AddRange(this.EventTemplateProperty.Cast<IPersistable>());
        }

        #endregion
    }
}
