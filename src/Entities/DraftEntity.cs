/*
 * Maps one draft record to the DraftEntity table. Scalar columns sit behind setters that raise
 * change events and ask an injected detector to look for changes. Free-form named values live in a
 * tracking dictionary that is mirrored to DraftEntityProperty child rows. OnLoaded fills the
 * dictionary from the loaded rows with tracking switched off. PrepareForInsert, PrepareForUpdate
 * and PrepareForDelete turn the dictionary back into rows and queue them in private change lists,
 * which the matching GetChangeListFor overrides merge with the base lists, so a Prepare call must
 * come before its GetChangeListFor call for the rows to be included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.BusinessLayer.Utilities;

using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.API.Entities;

using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using static VALNEVIK.Huxley.BusinessLayer.API.DataPropertyExtensions;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Fields marked NonSerialized (related entities and the loader and change-detection services)
    /// are left out when the entity is serialized, so they come back null; the getters and setters
    /// call them through ?. and skip loading or change detection in that case.
    /// </summary>
    [Table("DraftEntity"), Serializable]
    public class DraftEntity : BusinessObject, ILoadable, IDraftEntity, ISAPIDraftEntityHasEventProperties, IEntityServices
    {
        /// <summary>
        /// Backing field of the key. IEntityServices.RealId returns it, and ResetEntityId writes 0
        /// straight into it.
        /// </summary>
        protected int _RecordID;
        /// <summary>
        /// Row version column; [Timestamp] on ChangeCtr makes it the concurrency token.
        /// </summary>
        private byte[] _ChangeCtr;
        private Guid? _UID;
        private int _AccountId;
        private int? _CardId;
        private int? _CategoryId;
        private int? _ForeignCurrencyId;
        private int? _FinalisedEntityId;
        private decimal _CachedAmount;
        private decimal _CachedAmountForeign;
        private decimal _CachedTaxAmount;
        private decimal _CachedTaxAmountForeign;
        private DateTime _DateOccurred;
        private string _Description;
        /// <summary>
        /// Stored as short; SetDraftState casts the DraftState enum into this field.
        /// </summary>
        private short _DraftState;
        private string _Memo;
        private int? _OnlinePaymentMethod;
        private bool? _TaxablePaymentsReporting;
        /// <summary>
        /// Discriminator value: the parameterless constructor sets it to 1, and the Type setter
        /// throws for any other value.
        /// </summary>
        protected int _Type;

        [NonSerialized]
        private Account _Account;
        [NonSerialized]
        private Card _Card;
        [NonSerialized]
        private Category _Category;
        [NonSerialized]
        private Currency _Currency;
        [NonSerialized]
        private BusinessEvent _BusinessEvent;
        /// <summary>
        /// Unlike the related-entity fields above, the child-row collection is not NonSerialized,
        /// so it travels with a serialized entity.
        /// </summary>
        private ICollection<DraftEntityProperty> _DraftEntityProperty;

        /// <summary>
        /// Filled by the constructor or by SetServices. Each navigation getter calls it before
        /// returning its field.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// Chains to the parameterless constructor first, so the child-row set, the new UID and the
        /// PropertyChanged subscription all exist before Copy runs.
        /// </summary>
        protected DraftEntity(DraftEntity other)
            : this()
        {
            Copy(other);
        }

        protected void Copy(DraftEntity other)
        {
            CopyEntity(other);
            // The dictionary comes from other._properties.Clone(); the other entity's instance is
            // not assigned.
            _properties = other._properties.Clone();
            // Each source row is cloned, and the clone is added through this entity's set. That
            // set was built with attach_DraftEntityProperty as its attach callback, which points
            // the row's DraftEntity at this entity.
            foreach (DraftEntityProperty prop in other.DraftEntityProperty)
            {
                this.DraftEntityProperty.Add(prop.Clone());
            }
        }

        /// <summary>
        /// Rebuilds the named-value dictionary from the child rows once the entity has been loaded.
        /// </summary>
        public virtual void OnLoaded()
        {
            CreatePropertiesFromDb();
        }

        #region DataProperties

        private void CreatePropertiesFromDb()
        {
            // Tracking is switched off so that filling from stored rows is not recorded as an
            // edit; it is switched back on once the loop ends.
            _properties.DisableTracking();
            foreach (var entity in DraftEntityProperty)
            {
                var val = entity.ToPropertyObject();
                // A row whose ToPropertyObject result is null gets no entry. If two rows share a
                // Name, the later one overwrites the earlier one.
                if (val != null)
                {
                    _properties[entity.Name] = val;
                }
            }
            _properties.EnableTracking();
        }

        /// <summary>
        /// The same tracking dictionary as PropertiesTrackingDictionary, typed as a plain
        /// IDictionary.
        /// </summary>
        public IDictionary<string, PropertyObject> Properties => PropertiesTrackingDictionary;

        public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary => _properties;

        private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _properties = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();

        /// <summary>
        /// Reads the child rows, not the dictionary, so dictionary edits show here only after
        /// CreateDbProperties has built new rows.
        /// </summary>
        public IEnumerable<IDataPropertyBase> EventDataProperties => DraftEntityProperty.Cast<IDataPropertyBase>();

        #endregion DataProperties

        #region Persistence

        /// <summary>
        /// AddRange enumerates the lazy CreateDbProperties sequence once, which both adds the new
        /// rows to the child set and queues them for insert.
        /// </summary>
        private void PreparePropertiesForInsert()
        {
            var props = CreateDbProperties();
            _insertChangeList.InsertList.AddRange(props.Cast<IPersistable>());
        }

        /// <summary>
        /// An iterator: rows are built and added to DraftEntityProperty only while it is
        /// enumerated. Every enumeration builds and adds a fresh row for each entry, so callers
        /// enumerate it exactly once.
        /// </summary>
        private IEnumerable<DraftEntityProperty> CreateDbProperties()
        {
            foreach (var item in _properties)
            {
                // CreateEventProperty can return null; such an entry gets no row and is neither
                // added nor yielded.
                var prop = Entities.DraftEntityProperty.CreateEventProperty(item.Key, item.Value);
                if (prop != null)
                {
                    DraftEntityProperty.Add(prop);
                    yield return prop;
                }
            }
        }

        /// <summary>
        /// An update replaces the stored rows: every current child row is queued for delete, then a
        /// new row per dictionary entry is queued for insert.
        /// </summary>
        private void PreparePropertiesForUpdate()
        {
            // This comes before CreateDbProperties, which adds its new rows to this same
            // collection; in the other order the delete list would take in the new rows as well.
            _updateChangeList.DeleteList.AddRange(DraftEntityProperty.Cast<IPersistable>());

            var props = CreateDbProperties();
            _updateChangeList.InsertList.AddRange(props.Cast<IPersistable>());
        }

        private void PreparePropertiesForDelete()
        {
            // Queues every current child row for delete along with the entity.
            AddPersistableEntitiesForDelete(DraftEntityProperty.Cast<IPersistable>());
        }

        /// <summary>
        /// Protected, so derived entities can add their own rows to the same delete list.
        /// </summary>
        protected void AddPersistableEntitiesForDelete(IEnumerable<IPersistable> entities)
        {
            _deleteChangeList.DeleteList.AddRange(entities);
        }

        public override IChangeList<IPersistable> GetChangeListForInsert()
        {
            var changeList = base.GetChangeListForInsert();
            // Adds the property rows queued by PrepareForInsert to the base change list; before
            // that call _insertChangeList is empty.
            return _insertChangeList.MergeWith(changeList);
        }

        #endregion Persistence

        /// <summary>
        /// Writes straight into the backing fields, so no setter runs: no change events, no change
        /// detection, no decimal or date range checks and no discriminator check on Type.
        /// draftEntity must also be castable to IDictionary&lt;string, object&gt; for the key test
        /// below.
        /// </summary>
        internal static void CreateFromDynamic(DraftEntity newDraftEntity, dynamic draftEntity)
        {
            // OnlinePaymentMethod is optional and copied only when its key is present; every other
            // member below is read without such a check.
            if (((IDictionary<String, object>)draftEntity).ContainsKey("OnlinePaymentMethod") == true)
                newDraftEntity._OnlinePaymentMethod = draftEntity.OnlinePaymentMethod;
            newDraftEntity._RecordID = draftEntity.RecordID;
            newDraftEntity._UID = draftEntity.UID;
            newDraftEntity._AccountId = draftEntity.AccountId;
            newDraftEntity._CardId = draftEntity.CardId;
            newDraftEntity._CategoryId = draftEntity.CategoryId;
            newDraftEntity._ChangeCtr = draftEntity.ChangeCtr;
            newDraftEntity._ForeignCurrencyId = draftEntity.ForeignCurrencyId;
            newDraftEntity._FinalisedEntityId = draftEntity.FinalisedEntityId;
            newDraftEntity._CachedAmount = draftEntity.CachedAmount;
            newDraftEntity._CachedAmountForeign = draftEntity.CachedAmountForeign;
            newDraftEntity._CachedTaxAmount = draftEntity.CachedTaxAmount;
            newDraftEntity._CachedTaxAmountForeign = draftEntity.CachedTaxAmountForeign;
            newDraftEntity._DateOccurred = draftEntity.DateOccurred;
            newDraftEntity._Description = draftEntity.Description;
            newDraftEntity._DraftState = draftEntity.DraftState;
            newDraftEntity._Memo = draftEntity.Memo;
            newDraftEntity._TaxablePaymentsReporting = draftEntity.TaxablePaymentsReporting;
            newDraftEntity._Type = draftEntity.Type;
        }

        /// <summary>
        /// The base identity is the record key.
        /// </summary>
        public override int Id => RecordID;

        /// <summary>
        /// Writes the field directly, so unlike the DraftState setter it raises no events and does
        /// not trigger change detection.
        /// </summary>
        public void SetDraftState(DraftState newState)
        {
            _DraftState = (short)newState;
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var changeList = base.GetChangeListForUpdate();
            // Same merge as insert, with the delete-old and insert-new rows from PrepareForUpdate.
            return _updateChangeList.MergeWith(changeList);
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var changeList = base.GetChangeListForDelete();
            // Same merge as insert, with the rows queued by PrepareForDelete and
            // AddPersistableEntitiesForDelete.
            return _deleteChangeList.MergeWith(changeList);

        }

        /// <summary>
        /// One list per operation, per instance. The PreparePropertiesFor methods fill them, and
        /// the GetChangeListFor overrides merge them into the base result.
        /// </summary>
        private ChangeList<IPersistable> _insertChangeList = new ChangeList<IPersistable>();
        private ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();
        private ChangeList<IPersistable> _deleteChangeList = new ChangeList<IPersistable>();

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var list = new List<IPersistable>();

            // The local list is empty, so the result holds the same items as the base list.
            return base.GetListForAttach().Concat(list);
        }

        public override void PrepareForUpdate()
        {
            // Base preparation runs before the child rows are rebuilt; insert and delete keep the
            // same order.
            base.PrepareForUpdate();

            PreparePropertiesForUpdate();
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            PreparePropertiesForInsert();
        }

        public override void PrepareForDelete()
        {
            base.PrepareForDelete();

            PreparePropertiesForDelete();
        }

        /// <summary>
        /// Every construction, the copy constructor included, draws a new UID. The entity also
        /// subscribes its own OnPropertyChangedEvent handler, so each SendPropertyChanged reaches
        /// it.
        /// </summary>
        private void OnCreated()
        {
            _UID = Guid.NewGuid();
            this.PropertyChanged += OnPropertyChangedEvent;
        }

        #region Constructors

        public DraftEntity() : base()
        {
            _Account = default(Account);
            _Card = default(Card);
            _Category = default(Category);
            _Currency = default(Currency);
            _BusinessEvent = default(BusinessEvent);
            // The set gets the attach and detach callbacks that set or clear each row's
            // back-reference to this entity.
            _DraftEntityProperty = new NotifyingHashSet<DraftEntityProperty>(this, attach_DraftEntityProperty, detach_DraftEntityProperty);

            // Set through the field because the Type setter throws for any value that differs from
            // the current one, and the current value of an int field before this line is 0.
            _Type = 1;

            OnCreated();
        }

        /// <summary>
        /// Services handed in here survive later SetServices calls, which only fill fields that are
        /// still null.
        /// </summary>
        public DraftEntity(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion Constructors

        #region Statics

        /// <summary>
        /// Public, mutable, static list of the discriminator values 1 and 6; this class itself sets
        /// 1.
        /// </summary>
        [NonSerialized]
        public static IEnumerable<int> DraftEntity_TypeIds = new List<int>() { 1, 6 };

        #endregion Statics

        #region Bindables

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
                // The setter pattern repeated below: skip when the value is unchanged, raise
                // PropertyChanging, assign, raise PropertyChanged with the name, then ask the
                // injected detector to detect changes.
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
                // != on byte[] compares references, so a new array with the same bytes still
                // counts as a change and raises both events.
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
        [Column("UID")]
        public Guid? UID
        {
            get
            {
                return _UID;
            }

            set
            {
                // Materializing a row overwrites the UID that OnCreated drew.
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
        [Column("AccountId")]
        public int AccountId
        {
            get
            {
                return _AccountId;
            }

            set
            {
                // Changing the id does not touch the Account navigation field; only the reverse
                // direction is kept in step, by the Account setter.
                if (_AccountId != value)
                {
                    SendPropertyChanging();

                    _AccountId = value;

                    SendPropertyChanged("AccountId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CardId")]
        public int? CardId
        {
            get
            {
                return _CardId;
            }

            set
            {
                if (_CardId != value)
                {
                    SendPropertyChanging();

                    _CardId = value;

                    SendPropertyChanged("CardId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CategoryId")]
        public int? CategoryId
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

        [Mapped]
        [Column("ForeignCurrencyId")]
        public int? ForeignCurrencyId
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

        [Mapped]
        [Column("FinalisedEntityId")]
        public int? FinalisedEntityId
        {
            get
            {
                return _FinalisedEntityId;
            }

            set
            {
                if (_FinalisedEntityId != value)
                {
                    SendPropertyChanging();

                    _FinalisedEntityId = value;

                    SendPropertyChanged("FinalisedEntityId");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedAmount")]
        public decimal CachedAmount
        {
            get
            {
                return _CachedAmount;
            }

            set
            {
                if (_CachedAmount != value)
                {
                    try
                    {
                        // Used only as a check; the result is discarded. Values beyond precision
                        // 19 and scale 6 make it throw, and the exception is wrapped as a
                        // ConstraintException. At most 13 digits can stand before the point:
                        // 1234567890123.45 fits, while 12345678901234 does not.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ConstraintException, e);
                    }

                    SendPropertyChanging();

                    _CachedAmount = value;

                    SendPropertyChanged("CachedAmount");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedAmountForeign")]
        public decimal CachedAmountForeign
        {
            get
            {
                return _CachedAmountForeign;
            }

            set
            {
                if (_CachedAmountForeign != value)
                {
                    try
                    {
                        // Same decimal(19,6) check as CachedAmount.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ConstraintException, e);
                    }

                    SendPropertyChanging();

                    _CachedAmountForeign = value;

                    SendPropertyChanged("CachedAmountForeign");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedTaxAmount")]
        public decimal CachedTaxAmount
        {
            get
            {
                return _CachedTaxAmount;
            }

            set
            {
                if (_CachedTaxAmount != value)
                {
                    try
                    {
                        // Same decimal(19,6) check as CachedAmount.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ConstraintException, e);
                    }

                    SendPropertyChanging();

                    _CachedTaxAmount = value;

                    SendPropertyChanged("CachedTaxAmount");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CachedTaxAmountForeign")]
        public decimal CachedTaxAmountForeign
        {
            get
            {
                return _CachedTaxAmountForeign;
            }

            set
            {
                if (_CachedTaxAmountForeign != value)
                {
                    try
                    {
                        // Same decimal(19,6) check as CachedAmount.
                        System.Data.SqlTypes.SqlDecimal.ConvertToPrecScale(new System.Data.SqlTypes.SqlDecimal(value), 19, 6);
                    }
                    catch (Exception e)
                    {
                        throw new HuxleyDataException(ExceptionCodes.ConstraintException, e);
                    }

                    SendPropertyChanging();

                    _CachedTaxAmountForeign = value;

                    SendPropertyChanged("CachedTaxAmountForeign");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("DateOccurred", TypeName = "datetime")]
        public DateTime DateOccurred
        {
            get
            {
                return _DateOccurred;
            }

            set
            {
                if (_DateOccurred != value)
                {
                    // Limits the value to the SQL datetime range. default(DateTime) lies below
                    // SqlDateTime.MinValue, so assigning it throws before any event is raised.
                    if (value < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue || value > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                        throw new HuxleyDataException(ExceptionCodes.ConstraintException, "Invalid Date", new object[] { value });

                    SendPropertyChanging();

                    _DateOccurred = value;

                    SendPropertyChanged("DateOccurred");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// StringLength(255) is an attribute only; this setter does not check the length.
        /// </summary>
        [Mapped]
        [StringLength(255)]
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
        /// Unlike SetDraftState, this setter raises events and triggers change detection.
        /// </summary>
        [Mapped]
        [Column("DraftState")]
        public short DraftState
        {
            get
            {
                return _DraftState;
            }

            set
            {
                if (_DraftState != value)
                {
                    SendPropertyChanging();

                    _DraftState = value;

                    SendPropertyChanged("DraftState");

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(255)]
        [Column("Memo")]
        public string Memo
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

        [Mapped]
        [Column("OnlinePaymentMethod")]
        public int? OnlinePaymentMethod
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

        [Mapped]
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

        /// <summary>
        /// Read-only in effect: assigning the current value does nothing, and any other value
        /// throws InvalidDiscriminator without raising events.
        /// </summary>
        [Mapped]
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
                    throw new HuxleyDataException(ExceptionCodes.InvalidDiscriminator, "Invalid Discriminator Value", new object[] { value });
                }
            }
        }

        #endregion Bindables

        #region Navigation properties

        /// <summary>
        /// Private navigation. The getter runs the lazy loader and the load invoker, when present,
        /// before returning the field.
        /// </summary>
        [Mapped]
        private Account Account
        {
            get
            {
                _LazyLoader?.Load(this, "Account");
                _LoadInvoker?.Invoke(_Account);
                return _Account;
            }

            set
            {
                if (_Account != value)
                {
                    SendPropertyChanging();

                    _Account = value;

                    SendPropertyChanged("Account");

                    // Keeps the foreign key in step by writing _AccountId directly, so no
                    // AccountId change event is raised. A null account sets the id to 0.
                    if (value != null)
                        _AccountId = ((IEntityServices)value).RealId;
                    else
                        _AccountId = default(int);

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Card Card
        {
            get
            {
                _LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke(_Card);
                return _Card;
            }

            set
            {
                if (_Card != value)
                {
                    SendPropertyChanging();

                    _Card = value;

                    SendPropertyChanged("Card");

                    // A null card clears CardId to null, since the key column is nullable.
                    if (value != null)
                        _CardId = ((IEntityServices)value).RealId;
                    else
                        _CardId = default(int?);

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Category Category
        {
            get
            {
                _LazyLoader?.Load(this, "Category");
                _LoadInvoker?.Invoke(_Category);
                return _Category;
            }

            set
            {
                if (_Category != value)
                {
                    SendPropertyChanging();

                    _Category = value;

                    SendPropertyChanged("Category");

                    // Same syncing as Account: a null category clears CategoryId to null.
                    if (value != null)
                        _CategoryId = ((IEntityServices)value).RealId;
                    else
                        _CategoryId = default(int?);

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Currency Currency
        {
            get
            {
                _LazyLoader?.Load(this, "Currency");
                _LoadInvoker?.Invoke(_Currency);
                return _Currency;
            }

            set
            {
                if (_Currency != value)
                {
                    SendPropertyChanging();

                    _Currency = value;

                    SendPropertyChanged("Currency");

                    // This navigation drives ForeignCurrencyId, not a column named after Currency.
                    if (value != null)
                        _ForeignCurrencyId = ((IEntityServices)value).RealId;
                    else
                        _ForeignCurrencyId = default(int?);

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private BusinessEvent BusinessEvent
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEvent");
                _LoadInvoker?.Invoke(_BusinessEvent);
                return _BusinessEvent;
            }

            set
            {
                if (_BusinessEvent != value)
                {
                    SendPropertyChanging();

                    _BusinessEvent = value;

                    SendPropertyChanged("BusinessEvent");

                    // Setting the business event fills FinalisedEntityId with its RealId, and null
                    // clears it.
                    if (value != null)
                        _FinalisedEntityId = ((IEntityServices)value).RealId;
                    else
                        _FinalisedEntityId = default(int?);

                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The collection is what CreatePropertiesFromDb reads and what CreateDbProperties appends
        /// to.
        /// </summary>
        [Mapped]
        public ICollection<DraftEntityProperty> DraftEntityProperty
        {
            get
            {
                _LazyLoader?.Load(this, "DraftEntityProperty");
                _LoadInvoker?.Invoke(_DraftEntityProperty);
                return _DraftEntityProperty;
            }

            // No equality check and no change events. Services are injected only when the new
            // value is a NotifyingHashSet; another collection type gets neither the injection nor
            // the attach and detach callbacks.
            set
            {
                _DraftEntityProperty = value;
                ((value) as NotifyingHashSet<DraftEntityProperty>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        #endregion Navigation properties

        #region Change tracking

        /// <summary>
        /// Reads the field, not the RecordID property.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        // These methods are marked as NonSerializable so that Silverlight2 WCF Serialization doesn't attempt to serialize these events. These events are
        // not intended to be part of the data contract in generated entity classes. Making these events NonSerialized results in the events being not 
        // initialized in the entity when it is serialized to the client. 
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every call passes the one shared empty-name argument object, so listeners of
        /// PropertyChanging cannot tell which property is about to change.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(System.String.Empty);

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// PropertyChanging is raised on this entity before the row's back-reference is pointed at
        /// it.
        /// </summary>
        private void attach_DraftEntityProperty(DraftEntityProperty entity)
        {
            SendPropertyChanging();
            entity.DraftEntity = this;
        }

        /// <summary>
        /// Clears the row's back-reference when the set removes it.
        /// </summary>
        private void detach_DraftEntityProperty(DraftEntityProperty entity)
        {
            SendPropertyChanging();
            entity.DraftEntity = default(DraftEntity);
        }

        /// <summary>
        /// Fills only fields that are still null, and calls each factory only in that case, so
        /// services given to the constructor are kept.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null) _LazyLoader = lazyLoader.Invoke();
            if (_LoadInvoker == null) _LoadInvoker = loadInvoker.Invoke();
            if (_ForceDetectChanges == null) _ForceDetectChanges = forceDetectChanges.Invoke();
        }

        /// <summary>
        /// Afterwards the navigation getters skip loading and the setters skip change detection,
        /// until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Does nothing while no detector is set, for example after ClearServices or
            // deserialization.
            _ForceDetectChanges?.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no RecordID change event or change detection follows.
            _RecordID = 0;
        }

        #endregion Change tracking
    }
}
