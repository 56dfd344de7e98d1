/*
 * Represents one row of the TaxCode table as a change-tracked entity. Its property setters raise
 * changing and changed notifications, then ask an injected change-detection service to run.
 * Setting the tax code type passes through OnTaxCodeTypeChanged into three static maps, which fill
 * in the collected behaviour, paid behaviour and rounding method; a GST type also forces
 * IncludeInGstReturn on. Navigation properties lazy-load through injected services and keep
 * back-references on the related account and consolidation entities. OnLoaded seeds child ids and
 * tracking references after loading, which GetChangeListForUpdate reads later, while
 * CreateFromDynamic and the Inject methods build an instance by writing fields directly.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    using VALNEVIK.Huxley.Utilities.General;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    using System.Linq;
    using TaxCodeTypes = VALNEVIK.Huxley.API.Entities.TaxCodeType;

    /// <summary>
    /// Serializable, but the lazy loader, load invoker, change-detection service, Card reference
    /// and both event fields are marked NonSerialized. A deserialized copy therefore starts with no
    /// services and no event subscribers, and its setters skip change detection until SetServices
    /// supplies them.
    /// </summary>
    [Serializable]
    [Table("TaxCode")]
    public class TaxCode : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, ISAPITaxCode, IEntityUidSupport, IEntityTimeStampSupport, ILoadable
    {
        private int _RecordID;
        private byte[] _ChangeCtr;
        private double _Rate;
        private decimal _Threshold;
        /// <summary>
        /// Kept in step with Card by the Card setter, which writes this field directly rather than
        /// through the CardRecordId setter.
        /// </summary>
        private int? _CardRecordId;
        private short _TaxCodeType;
        private string _Code;
        private string _Description;
        private bool _IncludeInGstReturn;
        private bool _IsSystem;
        /// <summary>
        /// Both behaviour fields hold TransactionType values as int; the explicit ITaxCode
        /// properties cast in both directions.
        /// </summary>
        private int _CollectedBehaviour;
        private int _PayedBehaviour;
        private string _CalculationMethod;
        private string _RoundingMethod;
        private Guid? _UID;
        private DateTime _LastModified;

        [NonSerialized]
        private Card _Card;
        /// <summary>
        /// _ConsolidatedTaxCode holds links that refer to this code through their TaxCode property.
        /// _ConsoliDatedTaxCode_Owner_TaxCode holds links whose TaxCodeOwnerRecord is this code,
        /// and only that second set feeds child ids, cloning and both change lists.
        /// </summary>
        private ICollection<ConsolidatedTaxCode> _ConsolidatedTaxCode;
        private ICollection<ConsolidatedTaxCode> _ConsoliDatedTaxCode_Owner_TaxCode;
        private TaxCodeCollectedAccount _TaxCodeCollectedAccount;
        private TaxCodePaidAccount _TaxCodePaidAccount;

        /// <summary>
        /// Filled by the two-argument constructor or by SetServices. Each use in this class is
        /// null-conditional or null-checked, so an entity without services skips lazy loading and
        /// change detection.
        /// </summary>
        [NonSerialized]
        protected Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        #region Implements IBusinessEntity

        /// <summary>
        /// Invokes each factory only when the matching field is still null, so services passed to
        /// the two-argument constructor are kept and a repeated call leaves existing services in
        /// place.
        /// </summary>
        void IEntityServices.SetServices(
            Func<Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader> lazyLoader,
            Func<ILoadInvoker> loadInvoker, 
            Func<IForceDetectChanges> forceDetectChanges)
        {
            if (_LazyLoader == null)
                _LazyLoader = lazyLoader();

            if (_LoadInvoker == null)
                _LoadInvoker = loadInvoker();

            if (_ForceDetectChanges == null)
                _ForceDetectChanges = forceDetectChanges();
        }

        /// <summary>
        /// After this, lazy-loading getters return whatever the fields already hold, and setters no
        /// longer trigger change detection.
        /// </summary>
        void IEntityServices.ClearServices()
        {
            _LazyLoader = null;
            _LoadInvoker = null;
            _ForceDetectChanges = null;
        }

        void IEntityServices.ForceDetectChanges()
        {
            // Every mapped setter ends with this call, so the null check is what lets setters run
            // during construction, when no services exist yet.
            if (_ForceDetectChanges != null)
                _ForceDetectChanges.ForceDetectChanges();
        }

        void IEntityServices.ResetEntityId()
        {
            // Writes the field directly, so no change notification is raised and change detection
            // is not forced.
            _RecordID = 0;
        }

        #endregion

        #region Model Extension Code

        private void OnCreated()
        {
            // Runs at the end of the parameterless constructor, so every instance, including
            // copies and CreateFromDynamic results, starts with a fresh UID and the current
            // service time. CreateFromDynamic later overwrites both.
            _UID = Guid.NewGuid();
            _LastModified = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices.Invoke();
            // Subscribes before CodeType is assigned below, so the notifications raised by that
            // assignment and by its follow-on mapping already reach the handler.
            PropertyChanged += OnPropertyChangedEvent;
            _Description = string.Empty;
            _Code = string.Empty;
            // Goes through the TaxCodeType setter. Whenever this differs from the field's default,
            // the setter runs OnTaxCodeTypeChanged, which fills CollectedBehaviour, PayedBehaviour
            // and RoundingMethod from the maps.
            CodeType = TaxCodeTypes.Duty;
        }

        /// <summary>
        /// Called from the TaxCodeType setter after the changed event, so TaxCodeType already holds
        /// the new value here.
        /// </summary>
        private void OnTaxCodeTypeChanged()
        {
            if (TaxCodeType == (short)TaxCodeTypes.GST)
            {
                // Requirement: To ensure "IncludeInGstReturn" is always set to 1 when "GetCodeType" is 3/GST
                IncludeInGstReturn = true;
            }
            // Overwrites both behaviours and the rounding method on every type change, replacing
            // any values set by hand earlier. For example, switching to GrossWithholding sets both
            // behaviours to Transfer and RoundingMethod to RoundDownNearestDollar.
            UpdateTaxCodePropertyMapping(this.CodeType);
        }

        /// <summary>
        /// TrackingReference fields are set here to prevent their initialization from being defined in the LLBLGen generation templates.
        /// </summary>
        private TrackingReference<TaxCodeType> _trackedTaxCodeType = new TrackingReference<TaxCodeType>();
        /// <summary>
        /// These references start empty. OnLoaded replaces the type, code and rate references with
        /// ones seeded from loaded values. The collected and paid account references keep their
        /// instances and only have Value set, both in OnLoaded and in CreateFromDynamic.
        /// </summary>
        private TrackingReference<string> _trackedTaxCode = new TrackingReference<string>();
        private TrackingReference<double> _trackedRate = new TrackingReference<double>();
        private TrackingReference<int?> _trackedCollectedAccount = new TrackingReference<int?>();
        private TrackingReference<int?> _trackedPaidAccount = new TrackingReference<int?>();
        #endregion

        #region Constructor

        /// <summary>
        /// Creates both consolidation sets with this entity as owner, together with attach and
        /// detach callbacks that set or clear the back-reference on each link. OnCreated runs last,
        /// after all fields are in place.
        /// </summary>
        public TaxCode()
        {
            _Card = null;

            _ConsolidatedTaxCode = new NotifyingHashSet<ConsolidatedTaxCode>(
                this,
                attach_ConsolidatedTaxCode,
                detach_ConsolidatedTaxCode);

            _ConsoliDatedTaxCode_Owner_TaxCode = new NotifyingHashSet<ConsolidatedTaxCode>(
                this,
                attach_ConsoliDatedTaxCode_Owner_TaxCode,
                detach_ConsoliDatedTaxCode_Owner_TaxCode);

            _TaxCodeCollectedAccount = null;

            _TaxCodePaidAccount = null;
            OnCreated();
        }

        /// <summary>
        /// The parameterless constructor runs first, so OnCreated has already executed without
        /// services and its setters skipped change detection before the loader and invoker are
        /// stored.
        /// </summary>
        public TaxCode(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #endregion

        #region Mapped Properties

        /// <summary>
        /// Each scalar setter follows the same order: compare, raise the unnamed changing event,
        /// store, raise the named changed event, then force change detection. Assigning an
        /// unchanged value raises nothing.
        /// </summary>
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

        /// <summary>
        /// Arrays are compared by reference here, so assigning a new array with identical bytes
        /// still counts as a change and raises both events.
        /// </summary>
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
        [Column("Rate")]
        public double Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    SendPropertyChanging();
                    _Rate = value;
                    SendPropertyChanged("Rate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Threshold")]
        public decimal Threshold
        {
            get
            {
                return _Threshold;
            }
            set
            {
                if (_Threshold != value)
                {
                    try
                    {
                        // Converts to a SQL decimal with precision 19 and scale 6 only as a check
                        // and discards the result, so the stored value is the caller's own. A
                        // value needing more than 13 digits before the point, such as
                        // 12345678901234m with 14, fails the conversion and is rethrown as a
                        // HuxleyDataException wrapping the original exception.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, ex);
                    }
                    SendPropertyChanging();
                    _Threshold = value;
                    SendPropertyChanged("Threshold");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("CardRecordId")]
        public int? CardRecordId
        {
            get
            {
                return _CardRecordId;
            }
            set
            {
                if (_CardRecordId != value)
                {
                    SendPropertyChanging();
                    _CardRecordId = value;
                    SendPropertyChanged("CardRecordId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("TaxCodeType")]
        public short TaxCodeType
        {
            get
            {
                return _TaxCodeType;
            }
            set
            {
                if (_TaxCodeType != value)
                {
                    SendPropertyChanging();
                    _TaxCodeType = value;
                    SendPropertyChanged("TaxCodeType");
                    // Runs after the changed event but before this setter forces change detection.
                    // Each follow-on setter for IncludeInGstReturn, the behaviours and
                    // RoundingMethod therefore raises its own events and forces detection first.
                    OnTaxCodeTypeChanged();
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(255)]
        [Column("Code")]
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                if (_Code != value)
                {
                    SendPropertyChanging();
                    _Code = value;
                    SendPropertyChanged("Code");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [StringLength(4000)]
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
        /// Can be set freely, but any later switch to the GST type forces it back to true;
        /// switching away from GST does not clear it.
        /// </summary>
        [Mapped]
        [Column("IncludeInGstReturn")]
        public bool IncludeInGstReturn
        {
            get
            {
                return _IncludeInGstReturn;
            }
            set
            {
                if (_IncludeInGstReturn != value)
                {
                    SendPropertyChanging();
                    _IncludeInGstReturn = value;
                    SendPropertyChanged("IncludeInGstReturn");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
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

        [Mapped]
        [Column("CollectedBehaviour")]
        public int CollectedBehaviour
        {
            get
            {
                return _CollectedBehaviour;
            }
            set
            {
                if (_CollectedBehaviour != value)
                {
                    SendPropertyChanging();
                    _CollectedBehaviour = value;
                    SendPropertyChanged("CollectedBehaviour");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("PayedBehaviour")]
        public int PayedBehaviour
        {
            get
            {
                return _PayedBehaviour;
            }
            set
            {
                if (_PayedBehaviour != value)
                {
                    SendPropertyChanging();
                    _PayedBehaviour = value;
                    SendPropertyChanged("PayedBehaviour");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Never set by the type mapping; IsThresholdTax reads it by exact string match.
        /// </summary>
        [Mapped]
        [StringLength(255)]
        [Column("CalculationMethod")]
        public string CalculationMethod
        {
            get
            {
                return _CalculationMethod;
            }
            set
            {
                if (_CalculationMethod != value)
                {
                    SendPropertyChanging();
                    _CalculationMethod = value;
                    SendPropertyChanged("CalculationMethod");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Overwritten from _roundingMethodMap on each type change, so a hand-set value lasts only
        /// until the type changes again.
        /// </summary>
        [Mapped]
        [StringLength(255)]
        [Column("RoundingMethod")]
        public string RoundingMethod
        {
            get
            {
                return _RoundingMethod;
            }
            set
            {
                if (_RoundingMethod != value)
                {
                    SendPropertyChanging();
                    _RoundingMethod = value;
                    SendPropertyChanged("RoundingMethod");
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
                    // Rejects values outside the range the SQL datetime type can hold. OnCreated
                    // and CreateFromDynamic write the field directly and do not pass through this
                    // check.
                    if (value < (DateTime)SqlDateTime.MinValue || value > (DateTime)SqlDateTime.MaxValue)
                        throw new HuxleyDataException(ExceptionCodes.InvalidFieldValue, "Invalid Date", value);

                    SendPropertyChanging();
                    _LastModified = value;
                    SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Private navigation; outside code reaches the card only through CardRecordId or
        /// LinkedCardId. Reading it first asks the lazy loader to load the reference, then hands
        /// the result to the load invoker.
        /// </summary>
        [Mapped]
        private Card Card
        {
            get
            {
                _LazyLoader?.Load(this, "Card");
                _LoadInvoker?.Invoke((object)_Card);
                return _Card;
            }
            set
            {
                if ((object)_Card != (object)value)
                {
                    SendPropertyChanging();
                    _Card = value;
                    SendPropertyChanged("Card");
                    // Keeps the foreign key in step by writing the field directly, so no separate
                    // CardRecordId changed event is raised; a null card clears the key.
                    if (value != null)
                        _CardRecordId = ((IEntityServices)value).RealId;
                    else
                        _CardRecordId = null;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        public ICollection<ConsolidatedTaxCode> ConsolidatedTaxCode
        {
            get
            {
                _LazyLoader?.Load(this, "ConsolidatedTaxCode");
                _LoadInvoker?.Invoke<ConsolidatedTaxCode>(_ConsolidatedTaxCode);
                return _ConsolidatedTaxCode;
            }
            set
            {
                // Replacing the collection raises no change events. A NotifyingHashSet replacement
                // is given this entity's services, while any other ICollection is stored as it is.
                _ConsolidatedTaxCode = value;
                (value as NotifyingHashSet<ConsolidatedTaxCode>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        public ICollection<ConsolidatedTaxCode> ConsoliDatedTaxCode_Owner_TaxCode
        {
            get
            {
                _LazyLoader?.Load(this, "ConsoliDatedTaxCode_Owner_TaxCode");
                _LoadInvoker?.Invoke<ConsolidatedTaxCode>(_ConsoliDatedTaxCode_Owner_TaxCode);
                return _ConsoliDatedTaxCode_Owner_TaxCode;
            }
            set
            {
                _ConsoliDatedTaxCode_Owner_TaxCode = value;
                (value as NotifyingHashSet<ConsolidatedTaxCode>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        public TaxCodeCollectedAccount TaxCodeCollectedAccount
        {
            get
            {
                _LazyLoader?.Load(this, "TaxCodeCollectedAccount");
                _LoadInvoker?.Invoke((object)_TaxCodeCollectedAccount);
                return _TaxCodeCollectedAccount;
            }
            set
            {
                // Maintains a one-to-one back-reference: the old account's TaxCode is cleared and
                // the new account's TaxCode is set to this entity. The field is cleared before
                // previous.TaxCode is reset, so any call back into this property from that setter
                // finds no current account.
                var previous = _TaxCodeCollectedAccount;
                if ((object)previous != (object)value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        _TaxCodeCollectedAccount = null;
                        previous.TaxCode = null;
                    }
                    _TaxCodeCollectedAccount = value;
                    if (value != null)
                    {
                        value.TaxCode = this;
                    }
                    SendPropertyChanged("TaxCodeCollectedAccount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same pattern as TaxCodeCollectedAccount, applied to the paid-account entity.
        /// </summary>
        [Mapped]
        public TaxCodePaidAccount TaxCodePaidAccount
        {
            get
            {
                _LazyLoader?.Load(this, "TaxCodePaidAccount");
                _LoadInvoker?.Invoke((object)_TaxCodePaidAccount);
                return _TaxCodePaidAccount;
            }
            set
            {
                var previous = _TaxCodePaidAccount;
                if ((object)previous != (object)value)
                {
                    SendPropertyChanging();
                    if (previous != null)
                    {
                        _TaxCodePaidAccount = null;
                        previous.TaxCode = null;
                    }
                    _TaxCodePaidAccount = value;
                    if (value != null)
                    {
                        value.TaxCode = this;
                    }
                    SendPropertyChanged("TaxCodePaidAccount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        #endregion

        /// <summary>
        /// One shared instance with an empty property name, so PropertyChanging listeners learn
        /// that something is about to change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before every store, including by the collection callbacks below; it is virtual,
        /// so derived types can intercept it.
        /// </summary>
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

        #region ConsolidatedTaxCode
        
        /// <summary>
        /// Passed to the ConsolidatedTaxCode set in the constructor; points the added link's
        /// TaxCode at this entity.
        /// </summary>
        private void attach_ConsolidatedTaxCode(ConsolidatedTaxCode entity)
        {
            this.SendPropertyChanging();
            entity.TaxCode = this;
            
        }
        
        /// <summary>
        /// Clears the link's TaxCode when it leaves that set, after raising the changing event.
        /// </summary>
        private void detach_ConsolidatedTaxCode(ConsolidatedTaxCode entity)
        {
            this.SendPropertyChanging();
            entity.TaxCode = null;
        }
        
        #endregion ConsolidatedTaxCode

        #region ConsoliDatedTaxCode_Owner_TaxCode
        
        /// <summary>
        /// Callback for the owner-side set. Links added there get TaxCodeOwnerRecord set to this
        /// entity, the relation that OnLoaded and both change lists read.
        /// </summary>
        private void attach_ConsoliDatedTaxCode_Owner_TaxCode(ConsolidatedTaxCode entity)
        {
            this.SendPropertyChanging();
            entity.TaxCodeOwnerRecord = this;
            
        }
        
        private void detach_ConsoliDatedTaxCode_Owner_TaxCode(ConsolidatedTaxCode entity)
        {
            this.SendPropertyChanging();
            entity.TaxCodeOwnerRecord = null;
        }
        
        #endregion ConsoliDatedTaxCode_Owner_TaxCode

        /// <summary>
        /// Returns the raw field. The Card setter reads the same member on the card to fill
        /// CardRecordId.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }

        #region Implementation of IExBusinessEntity refactor

        private IIdTrackingCollection _childTaxCodeIds;

        /// <summary>
        /// Created on first access, so Children and ChildTrackingCollection can be used before
        /// OnLoaded. OnLoaded assigns a new instance built from the loaded links.
        /// </summary>
        private IIdTrackingCollection ChildTaxCodeIds
        {
            get
            {
                if (_childTaxCodeIds == null)
                {
                    _childTaxCodeIds = new IdTrackingCollection();
                }
                return _childTaxCodeIds;
            }
        }


        /// <summary>
        /// TrackedTaxCodeType prevents concurrency errors when TaxType and ConsolidatedTaxCode are updated simultaneously
        /// </summary>
        public TrackingReference<TaxCodeType> TrackedTaxCodeType { get { return _trackedTaxCodeType; } }

        /// <summary>
        /// TrackedTaxCode prevents concurrency errors when Tax Code and ConsolidatedTaxCode(CodeOwner) are updated simultaneously
        /// </summary>
        public TrackingReference<string> TrackedTaxCode { get { return _trackedTaxCode; } }

        /// <summary>
        /// TrackedRate prevents concurrency errors when Tax Rate and ConsolidatedTaxCode(TaxCodeElement) are updated simultaneously
        /// </summary>
        public TrackingReference<double> TrackedRate { get { return _trackedRate; } }

        /// <summary>
        /// TrackedCollectedAccount prevents concurrency errors when Tax Collected Account and ConsolidatedTaxCode(Collected Account) are logically updated out of order
        /// </summary>
        public TrackingReference<int?> TrackedCollectedAccount { get { return _trackedCollectedAccount; } }

        /// <summary>
        /// TrackedPaidAccount prevents concurrency errors when Tax Paid Account and ConsolidatedTaxCode(Paid Account) are logically updated out of order
        /// </summary>
        public TrackingReference<int?> TrackedPaidAccount { get { return _trackedPaidAccount; } }

        /// <summary>
        /// Runs the parameterless constructor first, so the copy begins with its own UID, time
        /// stamp, empty sets and Duty-type mapping before CopyEntity is called with the source.
        /// </summary>
        protected TaxCode(TaxCode source) : this()
        {
            this.CopyEntity(source);
            // The account entities are cloned and assigned through the setters, so each clone's
            // TaxCode points to the copy. Reading them from the source may trigger the source's
            // lazy loader.
            if (source.TaxCodePaidAccount != null) this.TaxCodePaidAccount = (TaxCodePaidAccount)source.TaxCodePaidAccount.Clone();
            if (source.TaxCodeCollectedAccount != null) this.TaxCodeCollectedAccount = (TaxCodeCollectedAccount)source.TaxCodeCollectedAccount.Clone();
            if (source._childTaxCodeIds != null)
            {
                // Child ids are cloned, but ChildrenCalculationCollection is shared with the
                // source. Both are copied only when the source's id collection exists, which is
                // after OnLoaded or any access to Children or ChildTrackingCollection.
                _childTaxCodeIds = ((VALNEVIK.Huxley.API.Core.ICloneable<IIdTrackingCollection>)source._childTaxCodeIds).Clone();
                this.ChildrenCalculationCollection = source.ChildrenCalculationCollection;
            }
            // Assigns the source's tracking objects instead of new ones, so the copy and the
            // source share them and a value change made through one is seen by the other.
            if (source._trackedTaxCodeType != null) _trackedTaxCodeType = source._trackedTaxCodeType;
            if (source._trackedTaxCode != null) _trackedTaxCode = source._trackedTaxCode;
            if (source._trackedRate != null) _trackedRate = source._trackedRate;
            if (source._trackedCollectedAccount != null) _trackedCollectedAccount = source._trackedCollectedAccount;
            if (source._trackedPaidAccount != null) _trackedPaidAccount = source._trackedPaidAccount;

            // Only owner-side links are cloned, each one added to the copy's own set; the other
            // consolidation set starts empty in the copy.
            foreach (var ctc in source.ConsoliDatedTaxCode_Owner_TaxCode)
                this.ConsoliDatedTaxCode_Owner_TaxCode.Add((ConsolidatedTaxCode)ctc.Clone());
        }

        public override int Id
        {
            get
            {
                return this.RecordID;
            }
        }

        /// <summary>
        /// Explicit ITaxCode view that exposes the stored int as a TransactionType. Setting it goes
        /// through the mapped setter, so events and change detection still happen.
        /// </summary>
        TransactionType ITaxCode.CollectedBehaviour
        {
            get
            {
                return (TransactionType)this.CollectedBehaviour;
            }
            set
            {
                this.CollectedBehaviour = (int)value;
            }
        }

        TransactionType ITaxCode.PayedBehaviour
        {
            get
            {
                return (TransactionType)this.PayedBehaviour;
            }
            set
            {
                this.PayedBehaviour = (int)value;
            }
        }

        /// <summary>
        /// Enum view over the short column. Assigning it goes through the TaxCodeType setter and so
        /// triggers the GST rule and the map lookups.
        /// </summary>
        [MapPropertyFrom("TaxCodeType")]
        public TaxCodeType CodeType
        {
            get
            {
                return (TaxCodeType)TaxCodeType;
            }
            set
            {
                TaxCodeType = (short)value;
            }
        }

        /// <summary>
        /// The three maps share the same nineteen keys. A new TaxCodeType value needs an entry in
        /// each, because UpdateTaxCodePropertyMapping indexes all three directly on every type
        /// change.
        /// </summary>
        private static readonly ImmutableDictionary<TaxCodeType, TransactionType> _collectedBehaviourMap =
            new ImmutableDictionary<TaxCodeType, TransactionType>(
                new Dictionary<TaxCodeType, TransactionType>()
                {
                    { TaxCodeTypes.None, TransactionType.None },
                    { TaxCodeTypes.Duty, TransactionType.None },
                    { TaxCodeTypes.ABN, TransactionType.None },
                    { TaxCodeTypes.GST, TransactionType.Deposit },
                    { TaxCodeTypes.CommonwealthBackPay, TransactionType.Deposit },
                    { TaxCodeTypes.TFNFreeBackPay, TransactionType.Transfer },
                    { TaxCodeTypes.Cash, TransactionType.Deposit },
                    { TaxCodeTypes.GrossWithholding, TransactionType.Transfer },
                    { TaxCodeTypes.Unknown, TransactionType.None },
                    { TaxCodeTypes.TFN, TransactionType.None },
                    { TaxCodeTypes.Medicare, TransactionType.None },
                    { TaxCodeTypes.Standard, TransactionType.Deposit },
                    { TaxCodeTypes.Threshold, TransactionType.Deposit },
                    { TaxCodeTypes.PostEvent, TransactionType.Deposit },
                    { TaxCodeTypes.Out, TransactionType.Deposit },
                    { TaxCodeTypes.In, TransactionType.None },
                    { TaxCodeTypes.Free, TransactionType.None },
                    { TaxCodeTypes.Consolidated, TransactionType.None },
                    { TaxCodeTypes.Linked, TransactionType.None }
                }
            );

        /// <summary>
        /// For example, ABN maps here to Withdrawal, which PrepareForUpdate treats as not allowing
        /// a paid account.
        /// </summary>
        private static readonly ImmutableDictionary<TaxCodeType, TransactionType> _payedBehaviourMap =
          new ImmutableDictionary<TaxCodeType, TransactionType>(
              new Dictionary<TaxCodeType, TransactionType>()
                {
                    { TaxCodeTypes.None, TransactionType.None },
                    { TaxCodeTypes.Duty, TransactionType.Expense },
                    { TaxCodeTypes.Cash, TransactionType.Withdrawal },
                    { TaxCodeTypes.GST, TransactionType.Deposit },
                    { TaxCodeTypes.ABN, TransactionType.Withdrawal },
                    { TaxCodeTypes.CommonwealthBackPay, TransactionType.None },
                    { TaxCodeTypes.TFNFreeBackPay, TransactionType.Transfer },
                    { TaxCodeTypes.GrossWithholding, TransactionType.Transfer },
                    { TaxCodeTypes.Unknown, TransactionType.None },
                    { TaxCodeTypes.TFN, TransactionType.None },
                    { TaxCodeTypes.Medicare, TransactionType.None },
                    { TaxCodeTypes.Standard, TransactionType.Deposit },
                    { TaxCodeTypes.Threshold, TransactionType.Deposit },
                    { TaxCodeTypes.PostEvent, TransactionType.Deposit },
                    { TaxCodeTypes.Out, TransactionType.None },
                    { TaxCodeTypes.In, TransactionType.Deposit },
                    { TaxCodeTypes.Free, TransactionType.None },
                    { TaxCodeTypes.Consolidated, TransactionType.None },
                    { TaxCodeTypes.Linked, TransactionType.None }
                }
            );

        /// <summary>
        /// Strings are copied into RoundingMethod as they stand; for instance, Cash gets RoundMoney
        /// and TFNFreeBackPay gets Truncate.
        /// </summary>
        private static readonly ImmutableDictionary<TaxCodeType, string> _roundingMethodMap =
            new ImmutableDictionary<TaxCodeType, string>(
                new Dictionary<TaxCodeType, string>()
                {
                    { TaxCodeTypes.TFNFreeBackPay, "Truncate" },
                    { TaxCodeTypes.GrossWithholding, "RoundDownNearestDollar" },
                    { TaxCodeTypes.GST, "RoundMoney" },
                    { TaxCodeTypes.Duty, "RoundMoney" },
                    { TaxCodeTypes.ABN, "RoundMoney" },
                    { TaxCodeTypes.CommonwealthBackPay, "RoundMoney" },
                    { TaxCodeTypes.Cash, "RoundMoney" },
                    { TaxCodeTypes.None, "None" },
                    { TaxCodeTypes.Unknown, "None" },
                    { TaxCodeTypes.TFN, "None" },
                    { TaxCodeTypes.Medicare, "None" },
                    { TaxCodeTypes.Standard, "RoundMoney" },
                    { TaxCodeTypes.Threshold, "RoundMoney" },
                    { TaxCodeTypes.PostEvent, "RoundMoney" },
                    { TaxCodeTypes.Out, "RoundMoney" },
                    { TaxCodeTypes.In, "RoundMoney" },
                    { TaxCodeTypes.Free, "None" },
                    { TaxCodeTypes.Consolidated, "None" },
                    { TaxCodeTypes.Linked, "None" }
                }
            );

        /// <summary>
        /// Writes through the property setters rather than the fields, so each of the three updates
        /// raises its own events and forces change detection when its value actually changes.
        /// </summary>
        private void UpdateTaxCodePropertyMapping(TaxCodeType codeType)
        {
            ((ITaxCode)this).CollectedBehaviour = _collectedBehaviourMap[codeType];

            ((ITaxCode)this).PayedBehaviour = _payedBehaviourMap[codeType];

            this.RoundingMethod = _roundingMethodMap[codeType];
        }

        /// <summary>
        /// Reads through the lazy-loading TaxCodeCollectedAccount property. The setter only edits
        /// an attached account entity: with none attached, assigning 42 changes nothing and the
        /// getter still returns null.
        /// </summary>
        [MapPropertyFrom("TaxCodeCollectedAccount")]
        public int? CollectedAccountId
        {
            get
            {
                var accountId = (int?)null;
                if (TaxCodeCollectedAccount != null)
                    accountId = TaxCodeCollectedAccount.AccountRecordId;
                return accountId;
            }
            set
            {
                if (TaxCodeCollectedAccount != null && TaxCodeCollectedAccount.AccountRecordId != value)
                {
                    TaxCodeCollectedAccount.AccountRecordId = value;
                    this.SendPropertyChanged("CollectedAccountId");
                }
            }
        }

        /// <summary>
        /// Same behaviour as CollectedAccountId, applied to the paid account; PrepareForUpdate uses
        /// this setter to null the account id.
        /// </summary>
        [MapPropertyFrom("TaxCodePaidAccount")]
        public int? PaidAccountId
        {
            get
            {
                var accountId = (int?)null;
                if (TaxCodePaidAccount != null)
                    accountId = TaxCodePaidAccount.AccountRecordId;
                return accountId;
            }
            set
            {
                if (TaxCodePaidAccount != null && TaxCodePaidAccount.AccountRecordId != value)
                {
                    TaxCodePaidAccount.AccountRecordId = value;
                    this.SendPropertyChanged("PaidAccountId");
                }
            }
        }

        /// <summary>
        /// Plain alias of CardRecordId; it neither loads nor touches Card.
        /// </summary>
        [MapPropertyFrom("CardRecordId")]
        public int? LinkedCardId
        {
            get
            {
                return CardRecordId;
            }
            set
            {
                CardRecordId = value;
            }
        }

        /// <summary>
        /// The date argument plays no part. The result is the stored double Rate converted to
        /// decimal, so a rate of 0.1 returns 0.1m.
        /// </summary>
        public decimal GetRateByDateTime(DateTime effectiveDate)
        {
            return (decimal)Rate;
        }

        /// <summary>
        /// The same fixed value for every instance, independent of Rate and Threshold.
        /// </summary>
        public decimal ThresholdRate
        {
            get
            {
                return 10m;
            }
        }

        /// <summary>
        /// Returns the same object as ChildTrackingCollection, whose Added and Removed lists
        /// GetChangeListForUpdate reads.
        /// </summary>
        public IList<int> Children
        {
            get
            {
                return ChildTaxCodeIds;
            }
        }

        /// <summary>
        /// Set by OnLoaded and copied by reference in the copy constructor; it is null until one of
        /// those runs.
        /// </summary>
        public IEnumerable<ITaxCode> ChildrenCalculationCollection { get; private set; }

        public bool IsWithholding
        {
            get
            {
                return CodeType == TaxCodeTypes.GrossWithholding
                    || CodeType == TaxCodeTypes.TFNFreeBackPay;
            }
        }

        /// <summary>
        /// True for every type except TFNFreeBackPay, including None and Unknown.
        /// </summary>
        public bool IsTaxAuthorityIdentifierRequired
        {
            get
            {
                return CodeType != TaxCodeTypes.TFNFreeBackPay;
            }
        }

        public bool IsExpensed
        {
            get
            {
                return CodeType == TaxCodeTypes.ABN
                    || CodeType == TaxCodeTypes.Cash;
            }
        }

        /// <summary>
        /// Depends on CalculationMethod, not on the type. The comparison is exact and
        /// case-sensitive, and a null method gives false.
        /// </summary>
        public bool IsThresholdTax
        {
            get
            {
                return CalculationMethod == "ProportionalThreshold"
                    || CalculationMethod == "ConsolidatedThreshold";
            }
        }

        public bool IsDutyTax
        {
            get
            {
                return CodeType == TaxCodeTypes.Duty;
            }
        }

        /// <summary>
        /// Callback method after entity is completely loaded by the API
        /// </summary>
        public void OnLoaded()
        {
            // After entity has been loaded with DataContext
            _childTaxCodeIds = new IdTrackingCollection(ConsoliDatedTaxCode_Owner_TaxCode.Cast<IConsolidatedTaxCode>().Select(x => x.TaxCodeElement.Id));
            // Both this line and the one above enumerate the owner-side links, whose getter may
            // lazy-load them, and read each link's TaxCodeElement, so every link needs that
            // element loaded.
            ChildrenCalculationCollection = ConsoliDatedTaxCode_Owner_TaxCode.Cast<IConsolidatedTaxCode>().Select(x => x.TaxCodeElement).ToList();

            // New references are seeded with the loaded type, code and rate. The account
            // references below keep their instances and receive a value only when an account id
            // exists, so an absent account leaves whatever they already held.
            this._trackedTaxCodeType = new TrackingReference<TaxCodeType>((TaxCodeType)this.CodeType);
            this._trackedTaxCode = new TrackingReference<string>(this.Code);
            this._trackedRate = new TrackingReference<double>(this.Rate);

            if (this.CollectedAccountId.HasValue)
                this._trackedCollectedAccount.Value = this.CollectedAccountId.Value;

            if (this.PaidAccountId.HasValue)
                this._trackedPaidAccount.Value = this.PaidAccountId.Value;
        }

        #endregion

        #region ISAPITaxCode Members

        public ISAPITaxCode Clone()
        {
            // Deep-copies through the protected copy constructor, which clones the accounts and
            // owner-side links.
            return new TaxCode(this);
        }

        #endregion

        #region IBusinessObject Members


        /// <summary>
        /// Same lazily created instance that Children returns.
        /// </summary>
        public IIdTrackingCollection ChildTrackingCollection
        {
            get { return ChildTaxCodeIds; }
        }

        public override void PrepareForInsert()
        {
        }

        /// <summary>
        /// Clears account ids that the current behaviours do not allow. A Duty code maps
        /// CollectedBehaviour to None, so its collected account id is nulled, while PayedBehaviour
        /// Expense keeps its paid one. An ABN code loses its paid account id because it maps to
        /// Withdrawal. The setters act only on attached account entities.
        /// </summary>
        public override void PrepareForUpdate()
        {
            if (!IsTaxCollectedAccountAllowed(((ITaxCode)this).CollectedBehaviour))
                CollectedAccountId = null;

            if (!IsTaxPaidAccountAllowed(((ITaxCode)this).PayedBehaviour))
                PaidAccountId = null;
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var persistedItems = new List<IPersistable>();
            var deletedItems = new List<IPersistable>();

            // Each added id yields a new link entity with this code as owner and the id as
            // element; ids for which IsNew() is true are skipped and produce no link.
            foreach (int addedConsolidatedComponentId in ChildTrackingCollection.Added)
            {
                if (!addedConsolidatedComponentId.IsNew())
                {
                    var persistable = new ConsolidatedTaxCode();
                    persistable.TaxCodeOwnerId = Id;
                    persistable.TaxCodeElementId = addedConsolidatedComponentId;

                    persistedItems.Add(persistable);
                }
            }

            foreach (int removedConsolidatedComponentId in ChildTrackingCollection.Removed)
            {
                // Removed ids are matched against existing owner-side links by TaxCodeElementId,
                // and the first match is queued for deletion.
                var persistable = ConsoliDatedTaxCode_Owner_TaxCode.Where(
                    c => c.TaxCodeElementId == removedConsolidatedComponentId).FirstOrDefault();
                deletedItems.Add(persistable);
            }

            // Persisted items go in as the first list and deleted items as the second.
            var changeList = new ChangeList<IPersistable>(
                persistedItems,
                deletedItems);

            return changeList;
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The delete list holds this entity, every owner-side link and both account entities,
            // and reading the collection and accounts may lazy-load them first. Nothing is
            // persisted, so null is passed for that list.
            var deletedItems = new List<IPersistable>() { this };
            deletedItems.AddRange(ConsoliDatedTaxCode_Owner_TaxCode.Cast<IPersistable>());
            deletedItems.Add(this.TaxCodeCollectedAccount);
            deletedItems.Add(this.TaxCodePaidAccount);

            var changeList = new ChangeList<IPersistable>(null, deletedItems);

            return changeList;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Both helpers reject None and Withdrawal and accept every other TransactionType, such as
        /// Deposit, Transfer or Expense.
        /// </summary>
        private static bool IsTaxCollectedAccountAllowed(TransactionType collectedBehaviour)
        {
            return collectedBehaviour != TransactionType.None
                && collectedBehaviour != TransactionType.Withdrawal;
        }

        private static bool IsTaxPaidAccountAllowed(TransactionType payedBehaviour)
        {
            return payedBehaviour != TransactionType.None
                && payedBehaviour != TransactionType.Withdrawal;
        }

        #endregion

        /// <summary>
        /// Builds an entity from a flat dynamic row whose members carry a TaxCode prefix, except
        /// LastModified. Fields are written directly, so no events fire, the GST rule and maps do
        /// not run, and no range checks apply; values come back exactly as stored. A member missing
        /// from the row or holding an unconvertible type fails at run time through dynamic binding.
        /// </summary>
        internal static TaxCode CreateFromDynamic(dynamic taxCode)
        {
            var newTax = new TaxCode();
            newTax._RecordID = taxCode.TaxCodeRecordID;
            newTax._ChangeCtr = taxCode.TaxCodeChangeCtr;
            newTax._Rate = taxCode.TaxCodeRate;
            newTax._Threshold = taxCode.TaxCodeThreshold;
            newTax._CardRecordId = taxCode.TaxCodeCardRecordId;
            newTax._TaxCodeType = taxCode.TaxCodeTaxCodeType;
            newTax._Code = taxCode.TaxCodeCode;
            newTax._Description = taxCode.TaxCodeDescription;
            newTax._IncludeInGstReturn = taxCode.TaxCodeIncludeInGstReturn;
            newTax._IsSystem = taxCode.TaxCodeIsSystem;
            newTax._CollectedBehaviour = taxCode.TaxCodeCollectedBehaviour;
            newTax._PayedBehaviour = taxCode.TaxCodePayedBehaviour;
            newTax._CalculationMethod = taxCode.TaxCodeCalculationMethod;
            newTax._RoundingMethod = taxCode.TaxCodeRoundingMethod;
            // Account ids are kept only in the tracking references, and no account entities are
            // created. CollectedAccountId and PaidAccountId therefore return null until an account
            // entity is attached, for example by InjectCollectedAccount.
            int? collectedAccountId = taxCode.TaxCodeCollectedAccountAccountRecordId;
            if (collectedAccountId.HasValue)
                newTax._trackedCollectedAccount.Value = collectedAccountId;
            int? paidAccountId = taxCode.TaxCodePaidAccountAccountRecordId;
            if (paidAccountId.HasValue)
                newTax._trackedPaidAccount.Value = paidAccountId;
            newTax._UID = taxCode.TaxCodeUID;
            newTax._LastModified = taxCode.LastModified;
            return newTax;
        }

        /// <summary>
        /// Stores the account without the setter's work: no back-reference is set on tca, no events
        /// are raised and change detection is not forced.
        /// </summary>
        public void InjectCollectedAccount(TaxCodeCollectedAccount tca)
        {
            this._TaxCodeCollectedAccount = tca;
        }

        /// <summary>
        /// Paid-account counterpart, with the same direct field write and no back-reference.
        /// </summary>
        public void InjectPaidAccount(TaxCodePaidAccount tpa)
        {
            this._TaxCodePaidAccount = tpa;
        }

        public bool UseSuppliedUid { get; set; }
    }
}
