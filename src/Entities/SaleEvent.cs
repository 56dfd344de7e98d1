/*
 * Models a sale as a persisted entity that extends BaseTransferEvent with its own columns, related
 * entities, a line collection, payment schedules and derived money totals. Scalar and navigation
 * setters raise change notifications and call ForceDetectChanges so that each edit reaches the
 * change tracker, and navigation getters first pass through the optional lazy loader and load
 * invoker. Lines are reached through a LineCollectionFacet that reads BusinessEventLine through a
 * delegate. The amount, freight and tax totals are summed from those lines, and historical-line
 * sums are used whenever any historical line is present. OnLoaded snapshots totals and key fields
 * as FirstLoaded values. The Prepare and GetChangeList overrides stamp cached totals, reconcile
 * payment schedules and gather dependent entities before insert, update or delete.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Attributes;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Serializable, so every field not marked NonSerialized travels with the object, including the
    /// facet, the cached TermVO and the captured FirstLoaded decimals; the NonSerialized amount
    /// wrappers are rebuilt in OnDeserialized.
    /// </summary>
    [Serializable]
    public class SaleEvent : BaseTransferEvent, ISAPISaleEvent, ISaleEvent, ISupportEInvoiceEvents, IInventoryBasedEvent, ISale, ISAPIBusinessEventHasEventProperties, IMultiCurrencyEnabled, ILineCollection<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase>
    {
        /// <summary>
        /// Owns the line-handling logic; it is built in OnCreated or Copy and reads
        /// BusinessEventLine through a delegate at call time, so it follows the collection even if
        /// the BusinessEventLine setter later replaces it.
        /// </summary>
        private LineCollectionFacet<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase> _lineCollectionFacet;

        /// <summary>
        /// Cached value-object form of the credit terms, filled lazily by CreditTermsInternal; once
        /// set it is reused until the CreditTermsInternal setter replaces it, so later changes to
        /// Term do not rebuild it by themselves.
        /// </summary>
        private TermVO _termVO;

        /// <summary>
        /// Amount wrappers that are rebuilt on each access of their public properties; they are not
        /// serialized because they hold delegates bound to this instance.
        /// </summary>
        [NonSerialized]
        private IAmount _discountAmount;

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        [NonSerialized]
        private IAmount _inclusiveAmount;

        [NonSerialized]
        private IMutableAmount _paidToDateAmount;

        /// <summary>
        /// A sale counts as foreign exactly when ForeignCurrencyId has a value; PrepareForInsert
        /// and PrepareForUpdate only write the foreign cached totals in that case.
        /// </summary>
        public bool IsForeignSale
        {
            get { return ForeignCurrencyId.HasValue; }
        }

        /// <summary>
        /// The explicit interface members, TrackingLines and Lines all return the facet's single
        /// tracking collection, so edits made through any of them are seen by all the others and by
        /// the change lists.
        /// </summary>
        EntityTrackingCollection<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase> ILineCollection<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase>.Lines
        {
            get
            {
                return _lineCollectionFacet.Lines;
            }
        }

        /// <summary>
        /// The untyped interface view is routed through the typed explicit implementation rather
        /// than the facet, so both views share one source.
        /// </summary>
        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return ((ILineCollection<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase>)this).Lines; }
        }

        public EntityTrackingCollection<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase> TrackingLines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        /// <summary>
        /// Exposed as IList so callers can add and remove lines; every total below filters this
        /// same list by line interface with OfType.
        /// </summary>
        public IList<ISaleEventLineBase> Lines
        {
            get
            {
                return _lineCollectionFacet.Lines;
            }
        }

        /// <summary>
        /// Runs after the entity is materialised and captures the baseline values. The amount is
        /// captured first because the inclusive snapshot adds FirstLoadedAmount and
        /// FirstLoadedTaxAmount, and the tax snapshot reads EffectiveTaxAmount. Example: lines
        /// totalling 100 with tax 10 give a first-loaded amount of 100, tax of 10 and inclusive of
        /// 110.
        /// </summary>
        public override void OnLoaded()
        {
            base.OnLoaded();
            InitializeFirstLoadedAmount();
            InitializeEffectiveTaxAmount();
            InitializeFirstLoadedInclusiveAmount();
            // A null category is recorded as 0, so 0 and null cannot be told apart in the
            // snapshot.
            FirstLoadedCategoryId = CategoryId.HasValue ? CategoryId.Value : 0;
            FirstLoadedFreightAmount = GetFreightAmount();
            FirstLoadedEventId = EventId;
            FirstLoadedSalesPersonId = SalesPersonId;
            FirstLoadedCurrencyId = ForeignCurrencyId;
        }

        /// <summary>
        /// Holds the same number that the constructor writes into _Type.
        /// </summary>
        [System.NonSerialized]
        public static int SaleEvent_TypeId = 6;

        /// <summary>
        /// Called at end of constructor.
        /// </summary>
        private void OnCreated()
        {
            // The facet receives delegates rather than values so that it always reads the current
            // BusinessEventLine and DirtyPropertyNames; OnDeserialized and Copy re-point these
            // delegates at the right instance.
            _lineCollectionFacet = new LineCollectionFacet<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase, SaleEventSubTotalLine>(
                this,
                () => BusinessEventLine,
                () => DirtyPropertyNames);
        }

        /// <summary>
        /// Clears every navigation reference and creates both child collections as
        /// NotifyingHashSets whose attach and detach callbacks keep each child's back-reference to
        /// this sale in step with membership.
        /// </summary>
        public SaleEvent()
        {
            _ActivityTransaction = null;
            _SaleQuote = null;
            _SaleOrder = null;
            _SalesPerson = null;
            _ShippingMethod = null;
            _ReferralSource = null;
            _Term = null;
            _ActivitySlipTransaction = null;
            _BusinessEventLine = new NotifyingHashSet<SaleEventLineBase>((IEntityServices)this, new Action<SaleEventLineBase>(attach_BusinessEventLine), new Action<SaleEventLineBase>(detach_BusinessEventLine));
            _InvoicePaymentSchedule = new NotifyingHashSet<InvoicePaymentSchedule>((IEntityServices)this, new Action<InvoicePaymentSchedule>(attach_InvoicePaymentSchedule), new Action<InvoicePaymentSchedule>(detach_InvoicePaymentSchedule));
            // Sets the discriminator to the same value as SaleEvent_TypeId before OnCreated builds
            // the facet, which needs the collections above to exist.
            _Type = (Int16)6;
            OnCreated();
        }

        /// <summary>
        /// The constructor used with Entity Framework Core's lazy loading; it runs the
        /// parameterless constructor first, then stores the loader and invoker that every
        /// navigation getter calls.
        /// </summary>
        public SaleEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        private string _ReferenceForCard;
        /// <summary>
        /// Property for setting and retrieving the ReferenceForCard field.
        /// </summary>
        [Mapped()]
        [StringLength(255)]
        [Column("ReferenceForCard")]
        public string ReferenceForCard
        {
            get
            {
                return _ReferenceForCard;
            }

            set
            {
                // Every scalar setter follows this pattern: equal values are ignored, so no
                // notification or change detection fires. Otherwise SendPropertyChanging runs
                // before the assignment, SendPropertyChanged after it, and ForceDetectChanges
                // last. The StringLength attribute declares a limit but is not checked here.
                if (_ReferenceForCard != value)
                {
                    SendPropertyChanging();
                    _ReferenceForCard = value;
                    SendPropertyChanged("ReferenceForCard");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _SalesPersonId;

        [Mapped()]
        [Column("SalesPersonId")]
        public Nullable<int> SalesPersonId
        {
            get
            {
                return _SalesPersonId;
            }

            set
            {
                if (_SalesPersonId != value)
                {
                    SendPropertyChanging();
                    _SalesPersonId = value;
                    SendPropertyChanged("SalesPersonId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private string _Comment;

        [Mapped()]
        [StringLength(2000)]
        [Column("Comment")]
        public string Comment
        {
            get
            {
                return _Comment;
            }

            set
            {
                if (_Comment != value)
                {
                    SendPropertyChanging();
                    _Comment = value;
                    SendPropertyChanged("Comment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _ShippingMethodId;

        [Mapped()]
        [Column("ShippingMethodId")]
        public Nullable<int> ShippingMethodId
        {
            get
            {
                return _ShippingMethodId;
            }

            set
            {
                if (_ShippingMethodId != value)
                {
                    SendPropertyChanging();
                    _ShippingMethodId = value;
                    SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<DateTime> _PromisedDate;

        [Mapped()]
        [Column("PromisedDate", TypeName = "datetime")]
        public Nullable<DateTime> PromisedDate
        {
            get
            {
                return _PromisedDate;
            }

            set
            {
                if (_PromisedDate != value)
                {
                    if (value != null)
                    {
                        // Rejects dates outside the range that SqlDateTime can hold, which is
                        // narrower than DateTime's range, so an out-of-range value fails here with
                        // a HuxleyDataException instead of at save time; null skips the check.
                        if ((DateTime)value < (DateTime) SqlDateTime.MinValue || (DateTime)value > (DateTime) SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATAAPI_INVALID_ARGUMENT, "Invalid Date", value);
                        }
                    }
                    SendPropertyChanging();
                    _PromisedDate = value;
                    SendPropertyChanged("PromisedDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _ReferralSourceId;

        [Mapped()]
        [Column("ReferralSourceId")]
        public Nullable<int> ReferralSourceId
        {
            get
            {
                return _ReferralSourceId;
            }

            set
            {
                if (_ReferralSourceId != value)
                {
                    SendPropertyChanging();
                    _ReferralSourceId = value;
                    SendPropertyChanged("ReferralSourceId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _TermsId;

        [Mapped()]
        [Column("TermsId")]
        public Nullable<int> TermsId
        {
            get { return _TermsId; }
            set
            {
                if (_TermsId != value)
                {
                    SendPropertyChanging();
                    _TermsId = value;
                    SendPropertyChanged("TermsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private string _Address;

        [Mapped()]
        [StringLength(4000)]
        [Column("Address")]
        public string Address
        {
            get
            {
                return _Address;
            }

            set
            {
                if (_Address != value)
                {
                    SendPropertyChanging();
                    _Address = value;
                    SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Int32 _DeliveryIntention;

        [Mapped()]
        [Column("DeliveryIntention")]
        public Int32 DeliveryIntention
        {
            get
            {
                return _DeliveryIntention;
            }

            set
            {
                if (_DeliveryIntention != value)
                {
                    SendPropertyChanging();
                    _DeliveryIntention = value;
                    SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Int32 _DeliveryAction;

        [Mapped()]
        [Column("DeliveryAction")]
        public Int32 DeliveryAction
        {
            get
            {
                return _DeliveryAction;
            }

            set
            {
                if (_DeliveryAction != value)
                {
                    SendPropertyChanging();
                    _DeliveryAction = value;
                    SendPropertyChanged("DeliveryAction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Decimal _AppliedAmount;

        [Mapped()]
        [Column("AppliedAmount")]
        public Decimal AppliedAmount
        {
            get
            {
                return _AppliedAmount;
            }

            set
            {
                if (_AppliedAmount != value)
                {
                    try
                    {
                        // Converting to a SqlDecimal of precision 19 and scale 6 throws when the
                        // value needs more than 13 digits before the decimal point, and the catch
                        // rethrows that as a HuxleyDataException. The converted result is
                        // discarded, so the stored value keeps its own scale.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DATAAPI_INVALID_ARGUMENT, ex);
                    }
                    SendPropertyChanging();
                    _AppliedAmount = value;
                    SendPropertyChanged("AppliedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Decimal _AppliedAmountForeign;

        [Mapped()]
        [Column("AppliedAmountForeign")]
        public Decimal AppliedAmountForeign
        {
            get
            {
                return _AppliedAmountForeign;
            }

            set
            {
                if (_AppliedAmountForeign != value)
                {
                    try
                    {
                        // Applies the same precision 19, scale 6 range check as AppliedAmount, for
                        // the foreign-currency figure.
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.DATAAPI_INVALID_ARGUMENT, ex);
                    }
                    SendPropertyChanging();
                    _AppliedAmountForeign = value;
                    SendPropertyChanged("AppliedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _SourceSaleQuoteId;

        [Mapped()]
        [Column("SourceSaleQuoteId")]
        public Nullable<int> SourceSaleQuoteId
        {
            get
            {
                return _SourceSaleQuoteId;
            }

            set
            {
                if (_SourceSaleQuoteId != value)
                {
                    SendPropertyChanging();
                    _SourceSaleQuoteId = value;
                    SendPropertyChanged("SourceSaleQuoteId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _SourceSaleOrderId;

        [Mapped()]
        [Column("SourceSaleOrderId")]
        public Nullable<int> SourceSaleOrderId
        {
            get
            {
                return _SourceSaleOrderId;
            }

            set
            {
                if (_SourceSaleOrderId != value)
                {
                    SendPropertyChanging();
                    _SourceSaleOrderId = value;
                    SendPropertyChanged("SourceSaleOrderId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _SaleOrigin;

        [Mapped()]
        [Column("SaleOrigin")]
        public Nullable<int> SaleOrigin
        {
            get
            {
                return _SaleOrigin;
            }

            set
            {
                if (_SaleOrigin != value)
                {
                    SendPropertyChanging();
                    _SaleOrigin = value;
                    SendPropertyChanged("SaleOrigin");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<bool> _IsDeposited;

        [Mapped()]
        [Column("IsDeposited")]
        public Nullable<bool> IsDeposited
        {
            get
            {
                return _IsDeposited;
            }

            set
            {
                if (_IsDeposited != value)
                {
                    SendPropertyChanging();
                    _IsDeposited = value;
                    SendPropertyChanged("IsDeposited");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _ActivitySlipTransactionId;

        [Mapped()]
        [Column("ActivitySlipTransactionId")]
        public Nullable<int> ActivitySlipTransactionId
        {
            get
            {
                return _ActivitySlipTransactionId;
            }

            set
            {
                if (_ActivitySlipTransactionId != value)
                {
                    SendPropertyChanging();
                    _ActivitySlipTransactionId = value;
                    SendPropertyChanged("ActivitySlipTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<DateTime> _CachedDateClosed;

        [Mapped()]
        [Column("CachedDateClosed", TypeName = "datetime")]
        public Nullable<DateTime> CachedDateClosed
        {
            get
            {
                return _CachedDateClosed;
            }

            set
            {
                if (_CachedDateClosed != value)
                {
                    if (value != null)
                    {
                        if ((DateTime)value < (DateTime) SqlDateTime.MinValue || (DateTime)value > (DateTime) SqlDateTime.MaxValue)
                        {
                            throw new HuxleyDataException(ExceptionCodes.DATAAPI_INVALID_ARGUMENT, "Invalid Date", value);
                        }
                    }
                    SendPropertyChanging();
                    _CachedDateClosed = value;
                    SendPropertyChanged("CachedDateClosed");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Nullable<int> _ActivityTransactionId;

        [Mapped()]
        [Column("ActivityTransactionId")]
        public Nullable<int> ActivityTransactionId
        {
            get
            {
                return _ActivityTransactionId;
            }

            set
            {
                if (_ActivityTransactionId != value)
                {
                    SendPropertyChanging();
                    _ActivityTransactionId = value;
                    SendPropertyChanged("ActivityTransactionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        
        [NonSerialized]
        private ActivityTransaction _ActivityTransaction;

        /// <summary>
        /// Private navigation, so it is reached only by the mapping layer or this class. Each
        /// getter of this kind asks the lazy loader to load the named relation and passes the field
        /// to the load invoker; if either is null the null-conditional call is skipped and the
        /// field is returned as it stands.
        /// </summary>
        [Mapped()]
        private ActivityTransaction ActivityTransaction
        {
            get
            {
                _LazyLoader?.Load(this, "ActivityTransaction");
                _LoadInvoker?.Invoke(_ActivityTransaction);
                return _ActivityTransaction;
            }
            set
            {
                if (_ActivityTransaction != value)
                {
                    SendPropertyChanging();
                    _ActivityTransaction = value;
                    SendPropertyChanged("ActivityTransaction");
                    // The foreign key is written to the backing field directly from the related
                    // entity's RealId, so only the navigation's own property-changed event fires
                    // and not the one for ActivityTransactionId; assigning null clears the key.
                    if (value != null)
                    {
                        _ActivityTransactionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ActivityTransactionId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private SaleQuote _SaleQuote;

        [Mapped()]
        private SaleQuote SaleQuote
        {
            get
            {
                _LazyLoader?.Load(this, "SaleQuote");
                _LoadInvoker?.Invoke(_SaleQuote);
                return _SaleQuote;
            }
            set
            {
                if (_SaleQuote != value)
                {
                    SendPropertyChanging();
                    _SaleQuote = value;
                    SendPropertyChanged("SaleQuote");
                    if (value != null)
                    {
                        // Keeps SourceSaleQuoteId in step with the navigation in the same way,
                        // bypassing the key's own setter.
                        _SourceSaleQuoteId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SourceSaleQuoteId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private SaleOrder _SaleOrder;

        [Mapped()]
        private SaleOrder SaleOrder
        {
            get
            {
                _LazyLoader?.Load(this, "SaleOrder");
                _LoadInvoker?.Invoke(_SaleOrder);
                return _SaleOrder;
            }
            set
            {
                if (_SaleOrder != value)
                {
                    SendPropertyChanging();
                    _SaleOrder = value;
                    SendPropertyChanged("SaleOrder");
                    if (value != null)
                    {
                        _SourceSaleOrderId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SourceSaleOrderId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private Card _SalesPerson;

        [Mapped()]
        private Card SalesPerson
        {
            get
            {
                _LazyLoader?.Load(this, "SalesPerson");
                _LoadInvoker?.Invoke(_SalesPerson);
                return _SalesPerson;
            }
            set
            {
                if (_SalesPerson != value)
                {
                    SendPropertyChanging();
                    _SalesPerson = value;
                    SendPropertyChanged("SalesPerson");
                    if (value != null)
                    {
                        // A Card assigned here sets SalesPersonId, which is the value OnLoaded
                        // snapshots as FirstLoadedSalesPersonId.
                        _SalesPersonId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _SalesPersonId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private ShippingMethod _ShippingMethod;

        [Mapped()]
        private ShippingMethod ShippingMethod
        {
            get
            {
                _LazyLoader?.Load(this, "ShippingMethod");
                _LoadInvoker?.Invoke(_ShippingMethod);
                return _ShippingMethod;
            }
            set
            {
                if (_ShippingMethod != value)
                {
                    SendPropertyChanging();
                    _ShippingMethod = value;
                    SendPropertyChanged("ShippingMethod");
                    if (value != null)
                    {
                        _ShippingMethodId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ShippingMethodId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [NonSerialized]
        private ReferralSource _ReferralSource;

        [Mapped()]
        private ReferralSource ReferralSource
        {
            get
            {
                _LazyLoader?.Load(this, "ReferralSource");
                _LoadInvoker?.Invoke(_ReferralSource);
                return _ReferralSource;
            }
            set
            {
                if (_ReferralSource != value)
                {
                    SendPropertyChanging();
                    _ReferralSource = value;
                    SendPropertyChanged("ReferralSource");
                    if (value != null)
                    {
                        _ReferralSourceId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ReferralSourceId = null;
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private Term _Term;

        [Mapped()]
        public Term Term
        {
            get
            {
                _LazyLoader?.Load(this, "Term");
                _LoadInvoker?.Invoke(_Term);
                return _Term;
            }

            set
            {
                var oldValue = _Term;
                // Unlike the private navigations, this one also keeps the inverse collection on
                // Term in step. The old value is saved first because _Term is cleared before the
                // removal.
                if (_Term != value)
                {
                    SendPropertyChanging();
                    
                    if (oldValue != null)
                    {
                        // Clearing _Term before calling Remove means that if the removal re-enters
                        // this setter with null, that call finds the field already null and
                        // returns without doing anything.
                        _Term = null;
                        oldValue.SaleEvent.Remove(this);
                    }

                    // The new value is stored before it is added to the term's collection, so a
                    // re-entrant set with the same value during Add is likewise a no-op; the key
                    // comes from the term's RealId.
                    _Term = value;
                    if (value != null)
                    {
                        value.SaleEvent.Add(this);

                        _TermsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _TermsId = null;
                    }

                    SendPropertyChanged("Term");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private ActivitySlipTransaction _ActivitySlipTransaction;

        [Mapped()]
        public ActivitySlipTransaction ActivitySlipTransaction
        {
            get
            {
                _LazyLoader?.Load(this, "ActivitySlipTransaction");
                _LoadInvoker?.Invoke(_ActivitySlipTransaction);
                return _ActivitySlipTransaction;
            }

            set
            {
                var oldValue = _ActivitySlipTransaction;
                // Same bidirectional pattern as Term: unlink from the old slip transaction's
                // SaleEvent collection, link into the new one, then set or clear
                // ActivitySlipTransactionId.
                if (_ActivitySlipTransaction != value)
                {
                    SendPropertyChanging();
                    
                    if (oldValue != null)
                    {
                        _ActivitySlipTransaction = null;
                        oldValue.SaleEvent.Remove(this);
                    }

                    _ActivitySlipTransaction = value;
                    if (value != null)
                    {
                        value.SaleEvent.Add(this);

                        _ActivitySlipTransactionId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        _ActivitySlipTransactionId = null;
                    }

                    SendPropertyChanged("ActivitySlipTransaction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        private ICollection<SaleEventLineBase> _BusinessEventLine;

        [Mapped()]
        public ICollection<SaleEventLineBase> BusinessEventLine
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEventLine");
                _LoadInvoker?.Invoke(_BusinessEventLine);
                return _BusinessEventLine;
            }

            // A replacement collection, for example one supplied during materialisation, gets this
            // entity's services injected when it is a NotifyingHashSet, so later additions still
            // run the attach and detach callbacks; other ICollection types are stored as they are.
            set
            {
                _BusinessEventLine = value;
                (value as NotifyingHashSet<SaleEventLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Called by the NotifyingHashSet when a line joins or leaves the collection; it signals a
        /// pending change and then sets or clears the line's BusinessEvent back-reference.
        /// </summary>
        private void attach_BusinessEventLine(SaleEventLineBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent = this;
        }
        private void detach_BusinessEventLine(SaleEventLineBase entity)
        {
            SendPropertyChanging();
            entity.BusinessEvent = null;
        }

        private ICollection<InvoicePaymentSchedule> _InvoicePaymentSchedule;

        [Mapped()]
        public ICollection<InvoicePaymentSchedule> InvoicePaymentSchedule
        {
            get
            {
                _LazyLoader?.Load(this, "InvoicePaymentSchedule");
                _LoadInvoker?.Invoke(_InvoicePaymentSchedule);
                return _InvoicePaymentSchedule;
            }

            set
            {
                _InvoicePaymentSchedule = value;
                (value as NotifyingHashSet<InvoicePaymentSchedule>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Callbacks for the payment schedule set: adding a schedule points its SaleEvent at this
        /// sale, and removing one clears it.
        /// </summary>
        private void attach_InvoicePaymentSchedule(InvoicePaymentSchedule entity)
        {
            SendPropertyChanging();
            entity.SaleEvent = this;
        }
        private void detach_InvoicePaymentSchedule(InvoicePaymentSchedule entity)
        {
            SendPropertyChanging();
            entity.SaleEvent = null;
        }

        /// <summary>
        /// Used by Clone; the parameterless constructor builds fresh collections and a facet first,
        /// then Copy overwrites the facet and copies state from other.
        /// </summary>
        protected SaleEvent(SaleEvent other)
            : this()
        {
            Copy(other);
        }

        /// <summary>
        /// Builds a sale from a dynamic row and its already-loaded lines by writing backing fields
        /// directly, so no change notifications or change detection fire. The line collection must
        /// not be null because its Count is read.
        /// </summary>
        internal static SaleEvent CreateFromDynamic(dynamic saleEvent, ICollection<SaleEventLineBase> saleEventLineBases)
        {
            var instance = new SaleEvent();
            instance.OnCreated();

            // Mutates the caller's dynamic object: a missing OnlinePaymentMethod is set to 1
            // before the base class reads it.
            if (saleEvent.OnlinePaymentMethod == null)
            {
                saleEvent.OnlinePaymentMethod = 1;
            }
            
            // The base class fills the inherited fields first; the sale-specific fields follow.
            // RecordID is taken from the RecordID2 member of the source.
            BaseTransferEvent.CreateFromDynamic(instance, saleEvent);

            instance._RecordID = saleEvent.RecordID2;
            instance._ReferenceForCard = saleEvent.ReferenceForCard;
            instance._SalesPersonId = saleEvent.SalesPersonId;
            instance._Comment = saleEvent.Comment;
            instance._ShippingMethodId = saleEvent.ShippingMethodId;
            instance._PromisedDate = saleEvent.PromisedDate;
            instance._ReferralSourceId = saleEvent.ReferralSourceId;
            instance._Address = saleEvent.Address;
            instance._DeliveryAction = saleEvent.DeliveryAction;
            instance._AppliedAmount = saleEvent.AppliedAmount;
            instance._AppliedAmountForeign = saleEvent.AppliedAmountForeign;
            instance._SourceSaleQuoteId = saleEvent.SourceSaleQuoteId;
            instance._SourceSaleOrderId = saleEvent.SourceSaleOrderId;
            instance._SaleOrigin = saleEvent.SaleOrigin;
            instance._IsDeposited = saleEvent.IsDeposited;
            instance._ActivitySlipTransactionId = saleEvent.ActivitySlipTransactionId;
            instance._CachedDateClosed = saleEvent.CachedDateClosed;
            instance._ActivityTransactionId = saleEvent.ActivityTransactionId;
            instance._TermsId = saleEvent.TermsId;
            instance._DeliveryIntention = saleEvent.DeliveryIntention;
            // A Term is built from the same dynamic source only when a terms key is present;
            // otherwise _Term stays null and CreditTermsInternal falls back to a new or empty
            // term.
            if (instance._TermsId != null)
            {
                instance._Term = Term.CreateFromDynamic(saleEvent);
            }
            // A non-empty collection is stored as passed and replaces the constructor's
            // NotifyingHashSet along with its attach and detach wiring. An empty one is replaced
            // by a new NotifyingHashSet built with the parameterless constructor, which does not
            // pass these callbacks.
            if (saleEventLineBases.Count > 0)
            {
                instance._BusinessEventLine = saleEventLineBases;
            }
            else
            {
                instance._BusinessEventLine = new NotifyingHashSet<SaleEventLineBase>();
            }
       
            return instance;
        }

        #region Foreign Freight

        /// <summary>
        /// Recomputed from the freight lines on every read, unlike FirstLoadedFreightAmount, which
        /// is fixed at load.
        /// </summary>
        public decimal FreightAmount
        {
            get
            {
                return GetFreightAmount();
            }
        }

        public int FirstLoadedCategoryId { get; set; }

        [NonSerialized]
        private IMutableAmount _firstLoadedInclusiveAmount;

        /// <summary>
        /// Built lazily if OnLoaded or deserialization has not run yet. It is a MutableAmount, so a
        /// caller can overwrite the captured inclusive figure through it.
        /// </summary>
        public IMutableAmount FirstLoadedInclusiveAmount
        {
            get
            {
                if (_firstLoadedInclusiveAmount == null)
                {
                    InitializeFirstLoadedInclusiveAmount();
                }
                return _firstLoadedInclusiveAmount;
            }
        }

        /// <summary>
        /// Nullable backing decimals act as capture flags: null means the value has not been taken
        /// yet, and once set the Initialize methods keep it. These decimals are serialized, unlike
        /// their wrappers.
        /// </summary>
        private decimal? _firstLoadedInclusiveAmountDecimal;
        private decimal? _firstLoadedInclusiveAmountForeignDecimal;
        /// <summary>
        /// Triggers the inclusive capture when the foreign figure is still missing;
        /// GetValueOrDefault returns 0 only if the capture left it null.
        /// </summary>
        public decimal FirstLoadedInclusiveAmountForeign
        {
            get
            {
                if (!_firstLoadedInclusiveAmountForeignDecimal.HasValue)
                {
                    InitializeFirstLoadedInclusiveAmount();
                }
                return _firstLoadedInclusiveAmountForeignDecimal.GetValueOrDefault();
            }
        }

        public string FirstLoadedEventId { get; set; }

        public int? FirstLoadedCurrencyId { get; set; }

        public int? FirstLoadedSalesPersonId { get; set; }

        [NonSerialized]
        private IAmount _firstLoadedTaxAmount;

        /// <summary>
        /// An immutable Amount over the captured local tax; unlike the amount and inclusive
        /// snapshots it has no setter.
        /// </summary>
        public IAmount FirstLoadedTaxAmount
        {
            get
            {
                if (_firstLoadedTaxAmount == null)
                {
                    InitializeFirstLoadedTaxAmount();
                }
                return _firstLoadedTaxAmount;
            }
        }

        private decimal? _firstLoadedTaxAmountDecimal;
        private decimal? _firstLoadedTaxAmountForeignDecimal;

        /// <summary>
        /// Triggers the tax capture on first read, which takes EffectiveTaxAmountForeign from the
        /// lines at that moment.
        /// </summary>
        public decimal FirstLoadedTaxAmountForeign
        {
            get
            {
                if (!_firstLoadedTaxAmountForeignDecimal.HasValue)
                {
                    InitializeFirstLoadedTaxAmount();
                }
                return _firstLoadedTaxAmountForeignDecimal.GetValueOrDefault();
            }
        }

        [NonSerialized]
        private IMutableAmount _firstLoadedAmount;
        /// <summary>
        /// MutableAmount over the captured local amount: reads return the captured decimal, or 0 if
        /// it is null, and writes replace it.
        /// </summary>
        public IMutableAmount FirstLoadedAmount
        {
            get
            {
                if (_firstLoadedAmount == null)
                {
                    InitializeFirstLoadedAmount();
                }
                return _firstLoadedAmount;
            }
        }

        private decimal? _firstLoadedAmountDecimal;
        private decimal? _firstLoadedAmountForeignDecimal;
        /// <summary>
        /// Reads the stored decimal without starting a capture, so it returns 0 until
        /// InitializeFirstLoadedAmount has run through OnLoaded, the FirstLoadedAmount getter or
        /// OnDeserialized.
        /// </summary>
        public decimal FirstLoadedAmountForeign
        {
            get
            {
                return _firstLoadedAmountForeignDecimal.GetValueOrDefault();
            }
        }

        private decimal _firstLoadedFreightAmount;

        public decimal FirstLoadedFreightAmount
        {
            get { return _firstLoadedFreightAmount; }
            // Only code in this assembly can change the freight snapshot; OnLoaded and Copy set
            // it.
            internal set { _firstLoadedFreightAmount = value; }
        }

        /// <summary>
        /// Not mapped here; a true value makes PrepareForUpdate skip recalculating lines, terms,
        /// totals and schedules, while null counts as false.
        /// </summary>
        public bool? IsPurged { get; set; }

        /// <summary>
        /// A historical sale totals only its historical lines, and any other line types are
        /// ignored. Example: historical lines of 40 and 60 give 100 even if a finance line is also
        /// present. Otherwise the base helper totals the exclusive amounts of the finance lines.
        /// </summary>
        protected override decimal GetAmount()
        {
            if (!IsHistorical)
            {
                return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());

            }
            return Lines.OfType<ISaleEventHistoricalLine>().Sum(l => l.Amount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Foreign counterpart of GetAmount; a historical line with no foreign amount contributes
        /// 0.
        /// </summary>
        protected override decimal GetAmountForeign()
        {
            if (!IsHistorical)
            {
                return GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());

            }
            return Lines.OfType<ISaleEventHistoricalLine>().Sum(l => l.AmountForeign.GetValueOrDefault());
        }

        /// <summary>
        /// Sums only freight lines in local currency; with no freight lines the result is 0.
        /// </summary>
        private decimal GetFreightAmount()
        {
            return Lines.OfType<ISaleEventFreightLine>().Sum(l => l.Amount.ValueInLocalCurrency);
        }

        /// <summary>
        /// Each decimal is captured only if still null, so repeated calls keep the first capture;
        /// the wrapper is rebuilt every time but reads the same decimal. The sum reads the
        /// FirstLoadedAmount and FirstLoadedTaxAmount getters, which start their own captures if
        /// needed.
        /// </summary>
        private void InitializeFirstLoadedInclusiveAmount()
        {
            if (!_firstLoadedInclusiveAmountDecimal.HasValue)
            {
                _firstLoadedInclusiveAmountDecimal = FirstLoadedAmount.ValueInLocalCurrency + FirstLoadedTaxAmount.ValueInLocalCurrency;
            }
            if (!_firstLoadedInclusiveAmountForeignDecimal.HasValue)
            {
                _firstLoadedInclusiveAmountForeignDecimal = FirstLoadedAmountForeign + FirstLoadedTaxAmountForeign;
            }
            _firstLoadedInclusiveAmount = new MutableAmount(() => _firstLoadedInclusiveAmountDecimal.GetValueOrDefault(), e => _firstLoadedInclusiveAmountDecimal = e);
        }

        /// <summary>
        /// Captures the effective tax at the time of the first call; EffectiveTaxAmount is rebuilt
        /// on access, so this call works even before OnLoaded.
        /// </summary>
        private void InitializeFirstLoadedTaxAmount()
        {
            if (!_firstLoadedTaxAmountDecimal.HasValue)
            {
                _firstLoadedTaxAmountDecimal = EffectiveTaxAmount.ValueInLocalCurrency;
            }
            if (!_firstLoadedTaxAmountForeignDecimal.HasValue)
            {
                _firstLoadedTaxAmountForeignDecimal = EffectiveTaxAmountForeign;
            }
            _firstLoadedTaxAmount = new Utilities.Amount(() => _firstLoadedTaxAmountDecimal.GetValueOrDefault());
        }

        /// <summary>
        /// Captures GetAmount and GetAmountForeign from the lines present at that moment. Later
        /// line edits do not change the captured values unless a caller writes through
        /// FirstLoadedAmount.
        /// </summary>
        private void InitializeFirstLoadedAmount()
        {
            if (!_firstLoadedAmountDecimal.HasValue)
            {
                _firstLoadedAmountDecimal = GetAmount();
            }
            if (!_firstLoadedAmountForeignDecimal.HasValue)
            {
                _firstLoadedAmountForeignDecimal = GetAmountForeign();
            }
            _firstLoadedAmount = new MutableAmount(() => _firstLoadedAmountDecimal.GetValueOrDefault(), e => _firstLoadedAmountDecimal = e);
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Getter with a side effect: for a new sale without a Term it assigns a new Term through
        /// the Term setter, which links the sale into that term's collection and sets TermsId. A
        /// saved sale without a Term gets an empty TermVO that is cached but not stored on Term.
        /// </summary>
        private TermVO CreditTermsInternal
        {
            get
            {
                if (Term == null && IsNew)
                {
                    Term = new Term();
                }
                return _termVO ?? (_termVO = Term != null ? Term.CreateValueObject() : new TermVO());
            }
            set { _termVO = value; }
        }

        public DateTime DiscountDate
        {
            // The discount and due dates are computed from DateOccurred by the cached term value
            // object, so changing Term after the value object is cached does not change them.
            get { return CreditTermsInternal.GetDiscountDate(DateOccurred); }
        }

        /// <summary>
        /// Recomputed on every read from the current inclusive amount; the returned Amount holds
        /// the resulting number as a fixed value, not a live calculation.
        /// </summary>
        public IAmount DiscountAmount
        {
            get
            {
                InitializeDiscountAmount();
                return _discountAmount;
            }
        }

        public DateTime DueDate
        {
            get { return CreditTermsInternal.GetDueDate(DateOccurred); }
        }

        /// <summary>
        /// Open while the amount plus tax differs from what has been paid. Example: amount 100 and
        /// tax 10 give 110 due; 110 paid is closed, 50 paid is open, and 120 paid is open and also
        /// overpaid.
        /// </summary>
        public bool IsOpen
        {
            get { return ((IBaseTransferEventBase)this).Amount.Value + EffectiveTaxAmount.Value != PaidToDate.Value; }
        }

        public bool IsOverpaid
        {
            get { return ((IBaseTransferEventBase)this).Amount.Value + EffectiveTaxAmount.Value < PaidToDate.Value; }
        }

        /// <summary>
        /// Each read returns a new MutableAmount bound to AppliedAmount, so writes through it go
        /// through the AppliedAmount setter with its precision check and change tracking.
        /// </summary>
        public IMutableAmount PaidToDate
        {
            get
            {
                InitializePaidToDateAmount();
                return _paidToDateAmount;
            }
        }

        /// <summary>
        /// Foreign paid-to-date has no wrapper of its own; it reads and writes AppliedAmountForeign
        /// directly.
        /// </summary>
        public decimal PaidToDateForeign
        {
            get { return AppliedAmountForeign; }
            set { AppliedAmountForeign = value; }
        }

        public DateTime? DateClosed
        {
            get { return CachedDateClosed; }
            set { CachedDateClosed = value; }
        }

        public IAmount EffectiveTaxAmount
        {
            get
            {
                InitializeEffectiveTaxAmount();
                return _effectiveTaxAmount;
            }
        }

        /// <summary>
        /// Recomputed on every read from the lines, using the same historical or non-historical
        /// split as the local tax.
        /// </summary>
        public decimal EffectiveTaxAmountForeign
        {
            get { return GetEffectiveTaxAmountForeign(); }
        }

        private decimal GetEffectiveTaxAmountForeign()
        {
            if (IsHistorical)
            {
                // A historical line with no tax transaction contributes 0.
                return Lines.OfType<ISaleEventHistoricalLine>()
                    .Sum(l => l.TaxTransaction != null ? l.TaxTransaction.EffectiveTaxAmountForeign : 0);
            }
            return GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());
        }

        public ITerm CreditTerms
        {
            get { return CreditTermsInternal; }
        }
        public IAmount InclusiveAmount
        {
            get
            {
                InitializeInclusiveAmount();
                return _inclusiveAmount;
            }
            
        }

        /// <summary>
        /// A null foreign amount counts as 0, so a sale in local currency yields just the foreign
        /// tax total.
        /// </summary>
        public decimal InclusiveAmountForeign
        {
            get
            {
                return AmountForeign.GetValueOrDefault() + EffectiveTaxAmountForeign;
            }
        }

        public VoucherOrigin Origin
        {
            // A null SaleOrigin reads as the default enum member; the setter stores the enum
            // through Convert.ToInt16, so values must fit in a short.
            get { return SaleOrigin != null ? (VoucherOrigin)SaleOrigin.Value : default(VoucherOrigin); }
            set { SaleOrigin = Convert.ToInt16(value); }
        }

        /// <summary>
        /// A single historical line makes the whole sale historical, which switches the amount and
        /// tax calculations to historical lines only.
        /// </summary>
        public bool IsHistorical
        {
            get { return Lines.OfType<ISaleEventHistoricalLine>().Any(); }
        }

        /// <summary>
        /// Computes the discount from the local inclusive amount when called, then freezes that
        /// number in the returned Amount.
        /// </summary>
        private void InitializeDiscountAmount()
        {
            var amount = CreditTermsInternal.GetDiscountAmount(InclusiveAmount.ValueInLocalCurrency);
            var amountForeign = CreditTermsInternal.GetDiscountAmount(InclusiveAmount.Value);
            _discountAmount = new Utilities.Amount(() => amount);
        }

        private void InitializePaidToDateAmount()
        {
            _paidToDateAmount = new MutableAmount(() => AppliedAmount, e => AppliedAmount = e);
        }

        /// <summary>
        /// The historical or non-historical branch is chosen when the wrapper is built, while the
        /// sum itself runs each time the value is read.
        /// </summary>
        private void InitializeEffectiveTaxAmount()
        {
            _effectiveTaxAmount = IsHistorical
            ? new Utilities.Amount(() => Lines.OfType<ISaleEventHistoricalLine>().Sum(l => l.TaxTransaction != null ? l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency : 0))
            : new Utilities.Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }

        /// <summary>
        /// A live calculation: each read adds the current base Amount value to the current local
        /// effective tax.
        /// </summary>
        private void InitializeInclusiveAmount()
        {
            _inclusiveAmount = new Utilities.Amount(() => ((IBaseTransferEventBase)this).Amount.Value + EffectiveTaxAmount.ValueInLocalCurrency);
        }

        /// <summary>
        /// The totals are read and negated before any line is reversed, then each line reverses
        /// itself and the applied amounts are reset to 0 through their setters. Example: an amount
        /// of 100 becomes a cached amount of -100.
        /// </summary>
        public void Reverse()
        {
            CachedAmount = -((IBaseTransferEventBase)this).Amount.Value;
            CachedAmountForeign = -AmountForeign.GetValueOrDefault();
            foreach (var line in Lines)
            {
                line.Reverse();
            }
            AppliedAmount = 0;
            AppliedAmountForeign = 0;
        }
        #endregion

        #region Transactions

        public DocumentAction DocumentActionIntended
        {
            // The intended and performed document actions are stored as plain integers in
            // DeliveryIntention and DeliveryAction and cast to and from DocumentAction here.
            get { return (DocumentAction) DeliveryIntention; }
            set { DeliveryIntention = (int)value; }
        }

        public DocumentAction DocumentActionPerformed
        {
            get { return (DocumentAction) DeliveryAction; }
        }

        /// <summary>
        /// DocumentActionHelper works out the next pair from the action just performed and the
        /// current stored pair; Item1 becomes the new intention and Item2 the new performed action,
        /// and both are written through their setters.
        /// </summary>
        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            var nextActionPair = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction) DeliveryIntention, (DocumentAction)DeliveryAction);
            DeliveryIntention = (int) nextActionPair.Item1;
            DeliveryAction = (int) nextActionPair.Item2;
        }

        #endregion

        #region IInventoryBasedEvent implementation

        /// <summary>
        /// These explicit members expose the base category, date, memo, event id and reversal id
        /// under the inventory interface names, so inventory code edits the same fields.
        /// </summary>
        int? IBaseInventoryBasedEvent.InventoryCategoryId
        {
            get { return CategoryId; }
            set { CategoryId = value; }
        }

        DateTime IBaseInventoryBasedEvent.InventoryDateOccurred
        {
            get { return DateOccurred; }
            set { DateOccurred = value; }
        }

        string IBaseInventoryBasedEvent.InventoryMemo
        {
            get { return Memo; }
            set { Memo = value; }
        }

        string IBaseInventoryBasedEvent.InventoryEventId
        {
            get { return EventId; }
            set { EventId = value; }
        }

        int? IBaseInventoryBasedEvent.InventoryReversalBusinessEventId
        {
            get { return ReversalBusinessEventId; }
        }

        /// <summary>
        /// Filtered lazily from Lines, so it reflects the lines at the time it is enumerated.
        /// </summary>
        public IEnumerable<IInventoryBasedEventLine> InventoryEventLines
        {
            get { return Lines.OfType<IInventoryBasedEventLine>(); }
        }

        #endregion

        #region Trackable members

        /// <summary>
        /// Gets a value indicating the format option is selected. 
        /// If null then let service set value, based on preferences.
        /// If false then don't include the surcharge fee in the invoice.
        /// If true, include so that the value overrides the settings. 
        /// </summary>
        public bool? CanApplySurcharge
        {
            get
            {
                // A missing key reads as true, and setting null stores true through
                // GetValueOrDefault(true). Example: with no stored entry, setting false adds a new
                // PropertyObject(false), while setting null stores true.
                return Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge)
                  ? (bool?)Properties[EventPropertyKeys.CanApplySurcharge]
                  : true;
            }
            set
            {
                // The comparison goes through the getter, so assigning the value it already
                // reports (true when absent) changes nothing.
                if (CanApplySurcharge != value)
                {
                    var po = new PropertyObject(value.GetValueOrDefault(true));
                    if (Properties.ContainsKey(EventPropertyKeys.CanApplySurcharge))
                    {
                        Properties[EventPropertyKeys.CanApplySurcharge] = po;
                    }
                    else
                    {
                        Properties.Add(EventPropertyKeys.CanApplySurcharge, po);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating the format option is selected. 
        /// If null then let service set value, based on preferences.
        /// If false then don't include the biller code or customer reference number in the invoice.
        /// If true, include so that the value overrides the settings. 
        /// </summary>
        public bool? CanApplyBPay
        {
            get
            {
                // A missing key reads as false, and setting null stores false, the default of
                // bool.
                return Properties.ContainsKey(EventPropertyKeys.CanApplyBPay)
                  ? (bool?)Properties[EventPropertyKeys.CanApplyBPay]
                  : false;
            }
            set
            {
                if (CanApplyBPay != value)
                {
                    var po = new PropertyObject(value.GetValueOrDefault());
                    if (Properties.ContainsKey(EventPropertyKeys.CanApplyBPay))
                    {
                        Properties[EventPropertyKeys.CanApplyBPay] = po;
                    }
                    else
                    {
                        Properties.Add(EventPropertyKeys.CanApplyBPay, po);
                    }
                }
            }
        }

        /// <summary>
        /// 1 – If using PaymentProcessorService – payment is from emailed invoice.
        /// 2 – If using IProcessPayments - We are just Tracking the successful payment from emailed invoice.
        /// 3 – Payment is from any other source, like credit card payments in store, direct deposit etc.
        /// </summary>
        public TransactionSourceOption? TransactionSource { get; set; }
        public int? MerchantFeeId { get; set; }
        public decimal? MerchantFeeAmount { get; set; }
        /// <summary>
        /// Exposes the tracking collection, so adds and removes are recorded as Added and Removed
        /// for the change lists instead of changing InvoicePaymentSchedule at once.
        /// </summary>
        public IList<IInvoicePaymentSchedule> PaymentSchedules
        {
            get { return TrackingPaymentSchedules; }
        }

        protected EntityTrackingCollection<IInvoicePaymentSchedule, ISAPIInvoicePaymentSchedule, InvoicePaymentSchedule> _trackedInvoicePaymentSchedules;

        /// <summary>
        /// Built once on first access from the current InvoicePaymentSchedule contents, which
        /// triggers the lazy load, and cached. Later direct edits to InvoicePaymentSchedule are
        /// reconciled by AddPersistableEntitiesForUpdate and PrepareForInsert, not by this getter.
        /// </summary>
        private EntityTrackingCollection<IInvoicePaymentSchedule, ISAPIInvoicePaymentSchedule, InvoicePaymentSchedule> TrackingPaymentSchedules
        {
            get
            {
                return _trackedInvoicePaymentSchedules ??
                       (_trackedInvoicePaymentSchedules =
                        new EntityTrackingCollection<IInvoicePaymentSchedule, ISAPIInvoicePaymentSchedule, InvoicePaymentSchedule>(
                            this.InvoicePaymentSchedule.Cast<IInvoicePaymentSchedule>()));
            }
        }

        #endregion

        #region Core interface methods

        public ISAPISaleEvent Clone()
        {
            // Goes through the protected copy constructor, so the clone gets fresh collections and
            // a new facet before Copy fills in state.
            return new SaleEvent(this);
        }

        /// <summary>
        /// Initializes the caching, should we not be able to apply taxes due to errors
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Re-points the deserialized facet's delegates at this instance's BusinessEventLine
            // and DirtyPropertyNames.
            _lineCollectionFacet.InjectFuncDelegates(
                
                () => BusinessEventLine,
                () => DirtyPropertyNames
            );
            
            // Rebuilds the NonSerialized amount wrappers, which come back null. The inclusive
            // wrapper only stores a lambda, so it needs no guard. The rest are wrapped in empty
            // catches, so one that throws leaves its field null without stopping the others or the
            // deserialization. Captured FirstLoaded decimals were serialized and are reused rather
            // than recomputed.
            InitializeInclusiveAmount();
            try
            {
                InitializeDiscountAmount();
            }
            catch { }
            try
            {
                InitializeEffectiveTaxAmount();
            }
            catch { }
            try
            {
                InitializeFirstLoadedAmount();
            }
            catch { }
            try
            {
                InitializeFirstLoadedInclusiveAmount();
            }
            catch { }
            try
            {
                InitializeFirstLoadedTaxAmount();
            }
            catch { }
            try
            {
                InitializePaidToDateAmount();
            }
            catch { }
        }

        protected void Copy(SaleEvent other)
        {
            base.Copy(other);
            // The new facet is built from other's facet but bound to this instance and its own
            // BusinessEventLine and DirtyPropertyNames.
            _lineCollectionFacet = new LineCollectionFacet<ISaleEventLineBase, ISAPISaleEventLineBase, SaleEventLineBase>(
                other._lineCollectionFacet,
                this,
                () => BusinessEventLine,
                () => DirtyPropertyNames);

            // The term value object is cloned before Term is assigned, so CreditTermsInternal
            // keeps the cloned object instead of building one from the new Term; the Term setter
            // then links the clone into the cloned term's collection and sets TermsId.
            if (other.Term != null)
            {
                CreditTermsInternal = other.CreditTermsInternal.Clone();
                Term = other.Term.Clone();
            }

            CloneEInvoiceEvents(other);

            CloneInvoicePaymentSchedules(other);

            // These wrapper objects are shared with other, and their delegates read and write
            // other's backing decimals, not this instance's; the same holds for
            // _firstLoadedTaxAmount.
            _firstLoadedAmount = other._firstLoadedAmount;
            _firstLoadedInclusiveAmount = other._firstLoadedInclusiveAmount;
            // Only the foreign inclusive and foreign amount decimals are copied.
            // _firstLoadedAmountDecimal, _firstLoadedTaxAmountDecimal and
            // _firstLoadedTaxAmountForeignDecimal are left null, so the copy's lazy initializers
            // recompute them from its current lines.
            _firstLoadedInclusiveAmountForeignDecimal = other._firstLoadedInclusiveAmountForeignDecimal;
            _firstLoadedAmountForeignDecimal = other._firstLoadedAmountForeignDecimal;
            FirstLoadedCategoryId = other.FirstLoadedCategoryId;
            _firstLoadedTaxAmount = other._firstLoadedTaxAmount;
            FirstLoadedFreightAmount = other.FirstLoadedFreightAmount;
            FirstLoadedEventId = other.FirstLoadedEventId;
            FirstLoadedSalesPersonId = other.FirstLoadedSalesPersonId;
            FirstLoadedCurrencyId = other.FirstLoadedCurrencyId;
        }

        /// <summary>
        /// Each e-invoice event is cloned, so the copy does not share event instances with the
        /// source.
        /// </summary>
        private void CloneEInvoiceEvents(SaleEvent other)
        {
            foreach (var eInvoiceEvent in other.EInvoiceEvent)
            {
                EInvoiceEvent.Add(eInvoiceEvent.Clone());
            }
        }

        /// <summary>
        /// One clone context serves both the tracking collection and the mapped collection, and
        /// Resolve returns, for each original schedule, its counterpart within that context.
        /// </summary>
        private void CloneInvoicePaymentSchedules(SaleEvent other)
        {
            using (var context = other.TrackingPaymentSchedules.NewCloneContext())
            {
                _trackedInvoicePaymentSchedules = other.TrackingPaymentSchedules.Clone(context);

                foreach (var schedule in other.InvoicePaymentSchedule)
                {
                    InvoicePaymentSchedule.Add((InvoicePaymentSchedule)context.Resolve(schedule));
                }
            }
        }

        #endregion

        /// <summary>
        /// Collects the base entities, the lines from the facet (with Term added when present) and
        /// the existing payment schedules, current or removed, each expanded through its own
        /// GetListForAttach; new schedules are left out.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            var listForAttach = base.GetListForAttach();
            listForAttach = Term == null
                ? listForAttach.Concat(_lineCollectionFacet.GetListForAttach())
                : listForAttach.Concat(_lineCollectionFacet.GetListForAttach(new IPersistable[] { Term }));

            var existingSchedules = new List<IInvoicePaymentSchedule>();
            existingSchedules.AddRange(TrackingPaymentSchedules.Where(s => !s.IsNew));
            existingSchedules.AddRange(TrackingPaymentSchedules.Removed.Where(s => !s.IsNew));

            var scheduleEntities = new List<IPersistable>();
            foreach (var schedule in existingSchedules.Cast<IPersistable>())
            {
                scheduleEntities.AddRange(schedule.GetListForAttach());
            }

            listForAttach = listForAttach.Concat(scheduleEntities);
            return listForAttach;
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // Gives every historical line's tax transaction the sale's DateOccurred before saving;
            // lines without a tax transaction are skipped.
            Lines.OfType<ISaleEventHistoricalLine>().Where(l => l.TaxTransaction != null).Select(l => l.TaxTransaction).Cast<ISAPITaxTransaction>().ForEach(
                taxTransaction => taxTransaction.Date = DateOccurred);

            // The lines are prepared and the term value object is written back into Term before
            // the cached totals are computed, so the totals reflect the prepared lines.
            _lineCollectionFacet.PrepareForInsert();
            if (Term != null)
            {
                Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
            }
            CachedAmount = GetAmount();
            CachedTaxAmount = EffectiveTaxAmount.Value;
            // The foreign cached totals are written only for a foreign sale; otherwise they keep
            // whatever values they already had.
            if (IsForeignSale)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = EffectiveTaxAmountForeign;
            }
            
            // Every tracked schedule is added to the mapped collection so that it is inserted with
            // the sale.
            InvoicePaymentSchedule.AddRange(TrackingPaymentSchedules.Cast<InvoicePaymentSchedule>());
        }

        /// <summary>
        /// Prepares the SaleEvent for deletion.
        /// </summary>
        public override void PrepareForDelete()
        {
            // After the base preparation, the e-invoice events and payment schedules are
            // registered for deletion with the sale.
            base.PrepareForDelete();
            AddPersistableEntitiesForDelete(EInvoiceEvent.Cast<IPersistable>());
            AddPersistableEntitiesForDelete(InvoicePaymentSchedule.Cast<IPersistable>());
        }

        /// <summary>
        /// Gets the change list with entities other than the root entity required to delete the SaleEvent.<br/>
        /// The base class implementation call must be made last so that the entities it returns are added 
        /// after all dependent objects in the change list and will therefore get issued before the  
        /// root entity.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// Tax transaction dates are stamped even for a purged sale; everything else is skipped
        /// when IsPurged is true.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            Lines.OfType<ISaleEventHistoricalLine>().Where(l => l.TaxTransaction != null).Select(l => l.TaxTransaction).Cast<ISAPITaxTransaction>().ForEach(
                taxTransaction => taxTransaction.Date = DateOccurred);

            if (!IsPurged.GetValueOrDefault())
            {
                _lineCollectionFacet.PrepareForUpdate();
                if (Term != null)
                {
                    Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
                }

                CachedAmount = GetAmount();
                CachedTaxAmount = EffectiveTaxAmount.Value;
                if (IsForeignSale)
                {
                    CachedAmountForeign = GetAmountForeign();
                    CachedTaxAmountForeign = EffectiveTaxAmountForeign;
                }

                AddPersistableEntitiesForUpdate();
            }
        }

        /// <summary>
        /// Makes the mapped schedule collection match the tracked one: added schedules get this
        /// sale's RecordID and back-reference, removed ones are taken out if present, and any
        /// remaining tracked schedule missing from the mapped collection is added.
        /// </summary>
        private void AddPersistableEntitiesForUpdate()
        {
            TrackingPaymentSchedules.Added.Cast<InvoicePaymentSchedule>().ForEach(s =>
            {
                s.BusinessEventId = RecordID;
                s.SaleEvent = this;
            });

            TrackingPaymentSchedules.Removed.Cast<InvoicePaymentSchedule>().ForEach(s =>
            {
                if (InvoicePaymentSchedule.Contains(s))
                {
                    InvoicePaymentSchedule.Remove(s);
                }
            });

            // The Contains check keeps a schedule that is already present from being added a
            // second time.
            foreach (var schedule in TrackingPaymentSchedules
                .Where(s => !TrackingPaymentSchedules.Removed.Contains(s)).Cast<InvoicePaymentSchedule>())
            {
                if (!InvoicePaymentSchedule.Contains(schedule))
                {
                    InvoicePaymentSchedule.Add(schedule);
                }
            }
        }

        /// <summary>
        /// A Term whose RecordID is below 1 is treated as unsaved and queued for insert. Tracked
        /// schedule additions and removals are queued, then the line changes and the base change
        /// list are merged in after them.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            List<IPersistable> added = new List<IPersistable>();
            List<IPersistable> removed = new List<IPersistable>();

            if (Term != null && Term.RecordID < 1)
            {
                added.Add(Term);
            }

            added.AddRange(TrackingPaymentSchedules.Added.Cast<IPersistable>());
            removed.AddRange(TrackingPaymentSchedules.Removed.Cast<IPersistable>());

            var changesToApply = new ChangeList<IPersistable>(added, removed);
            var lineChanges = _lineCollectionFacet.GetChangeListForUpdate();
            var termChanges = base.GetChangeListForUpdate();

            return changesToApply
                .MergeWith(lineChanges)
                .MergeWith(termChanges);
        }

        #region Members of IEInvoiceableEvent

        /// <summary>
        /// The e-invoice event collection is exposed as read-only enumeration; changes go through
        /// AddEInvoiceEvent.
        /// </summary>
        public IEnumerable<IEInvoiceEvent> EInvoiceEventList
        {
            get { return EInvoiceEvent; }
        }

        /// <summary>
        /// The passed object is not stored: a new EInvoiceEvent is built from its key, date,
        /// response code, response reason and status code, and any other field is left at its
        /// default.
        /// </summary>
        public void AddEInvoiceEvent(IEInvoiceEvent eInvoiceEvent)
        {
            EInvoiceEvent.Add(new EInvoiceEvent
            {
                APPDevKey = eInvoiceEvent.APPDevKey,
                DateOccurred = eInvoiceEvent.DateOccurred,
                ResponseCode = eInvoiceEvent.ResponseCode,
                ResponseReason = eInvoiceEvent.ResponseReason,
                StatusCode = eInvoiceEvent.StatusCode
            });
        }

        #endregion
    }
}
