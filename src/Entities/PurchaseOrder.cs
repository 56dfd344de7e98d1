/*
 * Models a purchase order row for Entity Framework Core and adds business behaviour on top of it.
 * Each mapped column has a backing field. Its setter checks range or precision, raises
 * PropertyChanging and PropertyChanged, and then asks the injected change-detection service to
 * rescan. Navigation getters run the injected lazy loader and load invoker first, and navigation
 * setters keep the matching foreign-key field in step. Lines are reached through a line-collection
 * facet that reads the live PurchaseOrderLine set, and totals such as Amount, tax and the
 * inclusive amount are worked out from those lines when read. Before a save, PrepareForInsert or
 * PrepareForUpdate writes credit terms back to the Term row, rebuilds property rows from the
 * tracking dictionary and stores line totals in the cached columns; the change lists then merge
 * the facet's, this object's and the base class's work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Extensions;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

#pragma warning disable 1591

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Fields marked NonSerialized are null on a deserialized copy: the services, every related
    /// entity except Term, and the amount wrappers. OnDeserialized rebuilds the amount wrappers,
    /// and SetServices can supply the services again.
    /// </summary>
    [Serializable]
    [Table("PurchaseOrder")]
    public class PurchaseOrder : BusinessObject, IBusinessEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPIPurchaseOrder, IMultiCurrencyEnabled, ILineCollection<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>, IEntityUidSupport, IEntityTimeStampSupport
    {
        /// <summary>
        /// One shared instance with an empty name is reused for every PropertyChanging raise, so no
        /// allocation happens per change and listeners are not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private int _RecordID;
        /// <summary>
        /// Row version column: its value comes from the database on save, and the setter compares
        /// arrays by reference, not by content.
        /// </summary>
        private byte[] _ChangeCtr;
        private DateTime _DateOccurred;
        private string _Description;
        private string _Memo;
        private Nullable<int> _CategoryId;
        private decimal _CachedAmount;
        private decimal _CachedAmountForeign;
        private Nullable<int> _CardId;
        private string _Address;
        private Nullable<int> _SessionId;
        private Nullable<int> _ForeignCurrencyId;
        private string _ForeignCurrencyCode;
        private string _ReferenceForCard;
        private string _Comment;
        private Nullable<int> _ShippingMethodId;
        private Nullable<DateTime> _PromisedDate;
        private Nullable<int> _TermsId;
        private Nullable<int> _DeliveryIntention;
        private int _DeliveryAction;
        private decimal _AllocatedAmount;
        private decimal _AllocatedAmountForeign;
        private Nullable<int> _OriginatingQuoteId;
        private int _Status;
        private Nullable<int> _SourceTemplateId;
        private decimal _CachedTaxAmount;
        private decimal _CachedTaxAmountForeign;
        private Nullable<int> _BackOrderedPurchaseEventId;
        private Nullable<decimal> _CurrencyExchangeRate;
        private Nullable<bool> _TaxablePaymentsReporting;
        private Nullable<Guid> _UID;
        private DateTime _LastModified;
        [NonSerialized]
        private PurchaseEvent _BackOrderedPurchaseEvent;
        [NonSerialized]
        private Card _Card;
        [NonSerialized]
        private Category _Category;
        [NonSerialized]
        private Currency _Currency;
        [NonSerialized]
        private PurchaseOrderTemplate _PurchaseOrderTemplate;
        [NonSerialized]
        private PurchaseQuote _PurchaseQuote;
        [NonSerialized]
        private ShippingMethod _ShippingMethod;
        private Term _Term;
        private ICollection<PurchaseOrderLineBase> _PurchaseOrderLine;
        private ICollection<PurchaseOrderProperty> _PurchaseOrderProperty;
        [NonSerialized]
        protected ILazyLoader _LazyLoader;
        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;
        /// <summary>
        /// Owns the line list logic; it reads PurchaseOrderLine and DirtyPropertyNames through
        /// delegates, so swapping the collection later is picked up without rebuilding the facet.
        /// </summary>
        private LineCollectionFacet<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase> _lineCollectionFacet;
        /// <summary>
        /// Stays null until PropertiesTrackingDictionary is first read; the save paths rebuild
        /// property rows only when it exists.
        /// </summary>
        private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _propertiesEtd;
        /// <summary>
        /// Cached credit-terms value object built from Term on first use; PrepareForInsert and
        /// PrepareForUpdate write it back into Term.
        /// </summary>
        private TermVO _termVO;
        /// <summary>
        /// Built on first read of Amount, and its delegate sums the lines again on every read of
        /// its value.
        /// </summary>
        [NonSerialized]
        private IAmount _amount;
        [NonSerialized]
        private IMutableAmount _inclusiveAmount;
        [NonSerialized]
        private IMutableAmount _paidToDateAmount;
        [NonSerialized]
        private IAmount _effectiveTaxAmount;
        [NonSerialized]
        private IAmount _discountAmount;
        /// <summary>
        /// Plain in-memory flag with no column attribute and no change notification; Copy carries
        /// it across.
        /// </summary>
        private Nullable<bool> _notInvolveReceiveItem;

        /// <summary>
        /// Runs at the end of the parameterless constructor, after both child collections exist,
        /// because the facet and the Term setter depend on them.
        /// </summary>
        private void OnCreated()
        {
            // A new order gets its own UID at construction; CreateFromDynamic later overwrites it
            // with the supplied one.
            _UID = Guid.NewGuid();
            _LastModified = DateUtility.NowForServices();
            // The lambdas are read lazily, so if PurchaseOrderLine is later replaced (as
            // CreateFromDynamic does), the facet sees the new set.
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase, PurchaseOrderSubTotalLine>(
                this, () => PurchaseOrderLine, () => DirtyPropertyNames);
            // Hooks this object's own PropertyChanged so every setter raise also reaches
            // OnPropertyChangedEvent.
            PropertyChanged += OnPropertyChangedEvent;

            // The field is already zero here, so this setter finds no change and raises nothing;
            // only Description and Term below actually fire.
            AllocatedAmount = decimal.Zero;
            Description = string.Empty;
            // Goes through the Term setter, which adds this order to the new Term's PurchaseOrder
            // collection and copies its RealId into _TermsId.
            Term = new Term();
        }

        /// <summary>
        /// Holds property rows queued by PreparePropertiesForUpdate and PreparePropertiesForDelete;
        /// it is merged into the update and delete change lists.
        /// </summary>
        private readonly ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

        /// <summary>
        /// Parameterless construction used for new orders and as the first step of the other
        /// constructors, so every instance gets fresh collections, UID and Term.
        /// </summary>
        public PurchaseOrder()
        {
            this._BackOrderedPurchaseEvent = default(PurchaseEvent);
            this._Card = default(Card);
            this._Category = default(Category);
            this._Currency = default(Currency);
            this._PurchaseOrderTemplate = default(PurchaseOrderTemplate);
            this._PurchaseQuote = default(PurchaseQuote);
            this._ShippingMethod = default(ShippingMethod);
            this._Term = default(Term);
            // The attach and detach callbacks set each line's back reference to this order when it
            // is added to or removed from the set.
            this._PurchaseOrderLine = new NotifyingHashSet<PurchaseOrderLineBase>(this, this.attach_PurchaseOrderLine, this.detach_PurchaseOrderLine);
            this._PurchaseOrderProperty = new NotifyingHashSet<PurchaseOrderProperty>(this, this.attach_PurchaseOrderProperty, this.detach_PurchaseOrderProperty);
            this.OnCreated();
        }

        /// <summary>
        /// Services are stored only after this() finishes, so the defaults set in OnCreated are
        /// applied without any lazy loading.
        /// </summary>
        public PurchaseOrder(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        /// <summary>
        /// Every mapped scalar setter below follows the same order: return on an equal value,
        /// validate, raise PropertyChanging, assign, raise PropertyChanged with the name, then
        /// ForceDetectChanges (a no-op until SetServices provides a service).
        /// </summary>
        [Mapped]
        [Column("RecordID")]
        [Key]
        public int RecordID
        {
            get
            {
                return this._RecordID;
            }
            set
            {
                if ((this._RecordID != value))
                {
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Because byte arrays compare by reference here, assigning a new array with identical
        /// bytes still counts as a change and raises both events.
        /// </summary>
        [Mapped]
        [Timestamp]
        [Column("ChangeCtr")]
        public byte[] ChangeCtr
        {
            get
            {
                return this._ChangeCtr;
            }
            set
            {
                if ((this._ChangeCtr != value))
                {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Values outside the SqlDateTime range are rejected before any event fires; for example
        /// DateTime.MinValue is below SqlDateTime.MinValue and throws HuxleyDataException, leaving
        /// the field unchanged.
        /// </summary>
        [Mapped]
        [Column("DateOccurred", TypeName = "datetime")]
        public DateTime DateOccurred
        {
            get
            {
                return this._DateOccurred;
            }
            set
            {
                if ((this._DateOccurred != value))
                {
                    if ((((value < SqlDateTime.MinValue.Value)
                                || (value > SqlDateTime.MaxValue.Value))))
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._DateOccurred = value;
                    this.SendPropertyChanged("DateOccurred");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The 255 limit is only declared by the attribute; this setter itself accepts a string of
        /// any length, and EventId routes through it.
        /// </summary>
        [Mapped]
        [Column("Description")]
        [StringLength(255)]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Memo")]
        [StringLength(255)]
        public string Memo
        {
            get
            {
                return this._Memo;
            }
            set
            {
                if ((this._Memo != value))
                {
                    this.SendPropertyChanging();
                    this._Memo = value;
                    this.SendPropertyChanged("Memo");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Nullable ids compare both value and HasValue, so null to 0 counts as a change:
        /// GetValueOrDefault gives 0 for both, but HasValue differs.
        /// </summary>
        [Mapped]
        [Column("CategoryId")]
        public Nullable<int> CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                Nullable<int> oldValue = this._CategoryId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._CategoryId = value;
                    this.SendPropertyChanged("CategoryId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// ConvertToPrecScale's result is discarded; the call only checks that the value fits
        /// precision 19, scale 6, i.e. up to 13 digits before the point. 10,000,000,000,000 has 14
        /// integer digits and is rethrown as HuxleyDataException wrapping the original.
        /// </summary>
        [Mapped]
        [Column("CachedAmount")]
        public decimal CachedAmount
        {
            get
            {
                return this._CachedAmount;
            }
            set
            {
                if ((this._CachedAmount != value))
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._CachedAmount = value;
                    this.SendPropertyChanged("CachedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same precision check as CachedAmount; PrepareForInsert and PrepareForUpdate set it only
        /// when the order is foreign.
        /// </summary>
        [Mapped]
        [Column("CachedAmountForeign")]
        public decimal CachedAmountForeign
        {
            get
            {
                return this._CachedAmountForeign;
            }
            set
            {
                if ((this._CachedAmountForeign != value))
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._CachedAmountForeign = value;
                    this.SendPropertyChanged("CachedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Also written directly, without events, by the Card navigation setter when a Card entity
        /// is assigned.
        /// </summary>
        [Mapped]
        [Column("CardId")]
        public Nullable<int> CardId
        {
            get
            {
                return this._CardId;
            }
            set
            {
                Nullable<int> oldValue = this._CardId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._CardId = value;
                    this.SendPropertyChanged("CardId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Address")]
        [StringLength(4000)]
        public string Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                if ((this._Address != value))
                {
                    this.SendPropertyChanging();
                    this._Address = value;
                    this.SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("SessionId")]
        public Nullable<int> SessionId
        {
            get
            {
                return this._SessionId;
            }
            set
            {
                Nullable<int> oldValue = this._SessionId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._SessionId = value;
                    this.SendPropertyChanged("SessionId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Whether this has a value alone decides IsForeignPurchase, and with it the foreign
        /// branches in the totals and unit-amount code.
        /// </summary>
        [Mapped]
        [Column("ForeignCurrencyId")]
        public Nullable<int> ForeignCurrencyId
        {
            get
            {
                return this._ForeignCurrencyId;
            }
            set
            {
                Nullable<int> oldValue = this._ForeignCurrencyId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyId = value;
                    this.SendPropertyChanged("ForeignCurrencyId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ForeignCurrencyCode")]
        [StringLength(3)]
        public string ForeignCurrencyCode
        {
            get
            {
                return this._ForeignCurrencyCode;
            }
            set
            {
                if ((this._ForeignCurrencyCode != value))
                {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyCode = value;
                    this.SendPropertyChanged("ForeignCurrencyCode");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ReferenceForCard")]
        [StringLength(255)]
        public string ReferenceForCard
        {
            get
            {
                return this._ReferenceForCard;
            }
            set
            {
                if ((this._ReferenceForCard != value))
                {
                    this.SendPropertyChanging();
                    this._ReferenceForCard = value;
                    this.SendPropertyChanged("ReferenceForCard");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("Comment")]
        [StringLength(2000)]
        public string Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                if ((this._Comment != value))
                {
                    this.SendPropertyChanging();
                    this._Comment = value;
                    this.SendPropertyChanged("Comment");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("ShippingMethodId")]
        public Nullable<int> ShippingMethodId
        {
            get
            {
                return this._ShippingMethodId;
            }
            set
            {
                Nullable<int> oldValue = this._ShippingMethodId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._ShippingMethodId = value;
                    this.SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Null is allowed and skips the range check; the first condition treats null to null as no
        /// change, and any other difference in presence or value as a change.
        /// </summary>
        [Mapped]
        [Column("PromisedDate", TypeName = "datetime")]
        public Nullable<DateTime> PromisedDate
        {
            get
            {
                return this._PromisedDate;
            }
            set
            {
                Nullable<DateTime> oldValue = this._PromisedDate;
                if ((oldValue.HasValue || value.HasValue) && (!oldValue.HasValue || !value.HasValue || oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    if ((value.HasValue == true))
                    {
                        if ((((value.Value < SqlDateTime.MinValue.Value)
                                    || (value.Value > SqlDateTime.MaxValue.Value))))
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._PromisedDate = value;
                    this.SendPropertyChanged("PromisedDate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Kept in step by the Term setter, which overwrites it with the Term's RealId or clears it
        /// when Term is set to null.
        /// </summary>
        [Mapped]
        [Column("TermsId")]
        public Nullable<int> TermsId
        {
            get
            {
                return this._TermsId;
            }
            set
            {
                Nullable<int> oldValue = this._TermsId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._TermsId = value;
                    this.SendPropertyChanged("TermsId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Holds a DocumentAction as an int; DocumentActionIntended reads null as
        /// DocumentAction.Quote, and UpdateActionPerformed needs it to have a value.
        /// </summary>
        [Mapped]
        [Column("DeliveryIntention")]
        public Nullable<int> DeliveryIntention
        {
            get
            {
                return this._DeliveryIntention;
            }
            set
            {
                Nullable<int> oldValue = this._DeliveryIntention;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Read back as DocumentActionPerformed; UpdateActionPerformed rewrites it together with
        /// DeliveryIntention.
        /// </summary>
        [Mapped]
        [Column("DeliveryAction")]
        public int DeliveryAction
        {
            get
            {
                return this._DeliveryAction;
            }
            set
            {
                if ((this._DeliveryAction != value))
                {
                    this.SendPropertyChanging();
                    this._DeliveryAction = value;
                    this.SendPropertyChanged("DeliveryAction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// PaidToDate wraps this property, so writes through that amount pass the same precision
        /// check and change notification.
        /// </summary>
        [Mapped]
        [Column("AllocatedAmount")]
        public decimal AllocatedAmount
        {
            get
            {
                return this._AllocatedAmount;
            }
            set
            {
                if ((this._AllocatedAmount != value))
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._AllocatedAmount = value;
                    this.SendPropertyChanged("AllocatedAmount");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("AllocatedAmountForeign")]
        public decimal AllocatedAmountForeign
        {
            get
            {
                return _AllocatedAmountForeign;
            }
            set
            {
                if (_AllocatedAmountForeign != value)
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._AllocatedAmountForeign = value;
                    this.SendPropertyChanged("AllocatedAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("OriginatingQuoteId")]
        public Nullable<int> OriginatingQuoteId
        {
            get
            {
                return this._OriginatingQuoteId;
            }
            set
            {
                Nullable<int> oldValue = this._OriginatingQuoteId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._OriginatingQuoteId = value;
                    this.SendPropertyChanged("OriginatingQuoteId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Exposed as PurchaseOrderStatus through the explicit IPurchaseOrder.Status by a plain
        /// cast, so any int stored here reads back as that enum value.
        /// </summary>
        [Mapped]
        [Column("Status")]
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if ((this._Status != value))
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("SourceTemplateId")]
        public Nullable<int> SourceTemplateId
        {
            get
            {
                return this._SourceTemplateId;
            }
            set
            {
                Nullable<int> oldValue = this._SourceTemplateId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._SourceTemplateId = value;
                    this.SendPropertyChanged("SourceTemplateId");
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
                return this._CachedTaxAmount;
            }
            set
            {
                if ((this._CachedTaxAmount != value))
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._CachedTaxAmount = value;
                    this.SendPropertyChanged("CachedTaxAmount");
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
                return this._CachedTaxAmountForeign;
            }
            set
            {
                if ((this._CachedTaxAmountForeign != value))
                {
                    try
                    {
                        SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex)
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                    }

                    this.SendPropertyChanging();
                    this._CachedTaxAmountForeign = value;
                    this.SendPropertyChanged("CachedTaxAmountForeign");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("BackOrderedPurchaseEventId")]
        public Nullable<int> BackOrderedPurchaseEventId
        {
            get
            {
                return this._BackOrderedPurchaseEventId;
            }
            set
            {
                Nullable<int> oldValue = this._BackOrderedPurchaseEventId;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._BackOrderedPurchaseEventId = value;
                    this.SendPropertyChanged("BackOrderedPurchaseEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Checked at scale 8, so up to 11 integer digits are accepted; null skips the check.
        /// SetNullInclusiveUnitAmounts treats a null rate as 1.
        /// </summary>
        [Mapped]
        [Column("CurrencyExchangeRate")]
        public Nullable<decimal> CurrencyExchangeRate
        {
            get
            {
                return this._CurrencyExchangeRate;
            }
            set
            {
                Nullable<decimal> oldValue = this._CurrencyExchangeRate;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    if ((value.HasValue == true))
                    {
                        try
                        {
                            SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 8);
                        }
                        catch (Exception ex)
                        {
                            throw new HuxleyDataException(ExceptionCodes.InvalidDate, ex);
                        }
                    }

                    this.SendPropertyChanging();
                    this._CurrencyExchangeRate = value;
                    this.SendPropertyChanged("CurrencyExchangeRate");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        [Column("TaxablePaymentsReporting")]
        public Nullable<bool> TaxablePaymentsReporting
        {
            get
            {
                return this._TaxablePaymentsReporting;
            }
            set
            {
                Nullable<bool> oldValue = this._TaxablePaymentsReporting;
                if ((oldValue.GetValueOrDefault() != value.GetValueOrDefault() || oldValue.HasValue != value.HasValue))
                {
                    this.SendPropertyChanging();
                    this._TaxablePaymentsReporting = value;
                    this.SendPropertyChanged("TaxablePaymentsReporting");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Null and non-null are both valid; only a real difference in presence or Guid value fires
        /// events.
        /// </summary>
        [Mapped]
        [Column("UID")]
        public Nullable<Guid> UID
        {
            get
            {
                return this._UID;
            }
            set
            {
                Nullable<Guid> oldValue = this._UID;
                if ((oldValue.HasValue || value.HasValue) && (!oldValue.HasValue || !value.HasValue || oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same SqlDateTime range rule as DateOccurred; OnCreated seeds it from
        /// DateUtility.NowForServices without going through this setter.
        /// </summary>
        [Mapped]
        [Column("LastModified", TypeName = "datetime")]
        public DateTime LastModified
        {
            get
            {
                return this._LastModified;
            }
            set
            {
                if ((this._LastModified != value))
                {
                    if ((((value < SqlDateTime.MinValue.Value)
                                || (value > SqlDateTime.MaxValue.Value))))
                    {
                        throw new HuxleyDataException(ExceptionCodes.InvalidDate, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Navigation getters ask the lazy loader to load by property name, then pass the current
        /// field to the load invoker, then return the field; with services cleared they just return
        /// the field.
        /// </summary>
        [Mapped]
        private PurchaseEvent BackOrderedPurchaseEvent
        {
            get
            {
                this._LazyLoader?.Load(this, nameof(BackOrderedPurchaseEvent));
                _LoadInvoker?.Invoke(_BackOrderedPurchaseEvent);
                return this._BackOrderedPurchaseEvent;
            }
            set
            {
                // Uses ==, so assigning the entity already held does nothing, including no
                // foreign-key rewrite.
                if (((this._BackOrderedPurchaseEvent == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._BackOrderedPurchaseEvent = value;
                    this.SendPropertyChanged("BackOrderedPurchaseEvent");
                    if ((value != null))
                    {
                        // The foreign key is written to the field directly, so no separate
                        // BackOrderedPurchaseEventId change event is raised; assigning null clears
                        // the key.
                        this._BackOrderedPurchaseEventId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._BackOrderedPurchaseEventId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Same pattern as BackOrderedPurchaseEvent: assigning a Card copies its RealId into
        /// _CardId, and null clears it.
        /// </summary>
        [Mapped]
        private Card Card
        {
            get
            {
                _LazyLoader?.Load(this, nameof(Card));
                _LoadInvoker?.Invoke(_Card);
                return this._Card;
            }
            set
            {
                if (((this._Card == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._Card = value;
                    this.SendPropertyChanged("Card");
                    if ((value != null))
                    {
                        this._CardId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._CardId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private Category Category
        {
            get
            {
                _LazyLoader?.Load(this, nameof(Category));
                _LoadInvoker?.Invoke(_Category);
                return this._Category;
            }
            set
            {
                if (((this._Category == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._Category = value;
                    this.SendPropertyChanged("Category");
                    if ((value != null))
                    {
                        this._CategoryId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._CategoryId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The key kept in step here is ForeignCurrencyId, so assigning or clearing the Currency
        /// also changes IsForeignPurchase.
        /// </summary>
        [Mapped]
        private Currency Currency
        {
            get
            {
                _LazyLoader?.Load(this, nameof(Currency));
                _LoadInvoker?.Invoke(_Currency);
                return this._Currency;
            }
            set
            {
                if (((this._Currency == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._Currency = value;
                    this.SendPropertyChanged("Currency");
                    if ((value != null))
                    {
                        this._ForeignCurrencyId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ForeignCurrencyId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting this writes _SourceTemplateId from the template's RealId.
        /// </summary>
        [Mapped]
        private PurchaseOrderTemplate PurchaseOrderTemplate
        {
            get
            {
                _LazyLoader?.Load(this, nameof(PurchaseOrderTemplate));
                _LoadInvoker?.Invoke(_PurchaseOrderTemplate);
                return this._PurchaseOrderTemplate;
            }
            set
            {
                if (((this._PurchaseOrderTemplate == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._PurchaseOrderTemplate = value;
                    this.SendPropertyChanged("PurchaseOrderTemplate");
                    if ((value != null))
                    {
                        this._SourceTemplateId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._SourceTemplateId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting this writes _OriginatingQuoteId from the quote's RealId.
        /// </summary>
        [Mapped]
        private PurchaseQuote PurchaseQuote
        {
            get
            {
                _LazyLoader?.Load(this, nameof(PurchaseQuote));
                _LoadInvoker?.Invoke(_PurchaseQuote);
                return this._PurchaseQuote;
            }
            set
            {
                if (((this._PurchaseQuote == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._PurchaseQuote = value;
                    this.SendPropertyChanged("PurchaseQuote");
                    if ((value != null))
                    {
                        this._OriginatingQuoteId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._OriginatingQuoteId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Setting this writes _ShippingMethodId from the method's RealId.
        /// </summary>
        [Mapped]
        private ShippingMethod ShippingMethod
        {
            get
            {
                _LazyLoader?.Load(this, nameof(ShippingMethod));
                _LoadInvoker?.Invoke(_ShippingMethod);
                return this._ShippingMethod;
            }
            set
            {
                if (((this._ShippingMethod == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    this._ShippingMethod = value;
                    this.SendPropertyChanged("ShippingMethod");
                    if ((value != null))
                    {
                        this._ShippingMethodId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._ShippingMethodId = default(Nullable<int>);
                    }
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Unlike the other navigations, Term keeps both sides in step: it leaves the old Term's
        /// PurchaseOrder collection and joins the new one, and it is the only public reference
        /// navigation.
        /// </summary>
        [Mapped]
        public Term Term
        {
            get
            {
                _LazyLoader?.Load(this, nameof(Term));
                _LoadInvoker?.Invoke(_Term);
                return this._Term;
            }
            set
            {
                Term previousValue = this._Term;
                if (((previousValue == value)
                            == false))
                {
                    this.SendPropertyChanging();
                    // _Term is cleared before Remove, so a set during Remove that passes null
                    // finds previousValue equal to null and returns without doing anything.
                    if ((previousValue != null))
                    {
                        this._Term = null;
                        previousValue.PurchaseOrder.Remove(this);
                    }

                    this._Term = value;
                    if ((value != null))
                    {
                        // Joining the new Term's collection happens before TermsId is copied, and
                        // PropertyChanged fires only after both sides are wired.
                        value.PurchaseOrder.Add(this);
                        this._TermsId = ((IEntityServices)value).RealId;
                    }
                    else
                    {
                        this._TermsId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Term");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Replacing the whole set skips the change events; when the new set is a NotifyingHashSet
        /// it gets this entity's services. The facet picks up the new set through its delegate.
        /// </summary>
        [Mapped]
        public ICollection<PurchaseOrderLineBase> PurchaseOrderLine
        {
            get
            {
                _LazyLoader?.Load(this, nameof(PurchaseOrderLine));
                _LoadInvoker?.Invoke(_PurchaseOrderLine);
                return this._PurchaseOrderLine;
            }
            set
            {
                this._PurchaseOrderLine = value;
                (value as NotifyingHashSet<PurchaseOrderLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [Mapped]
        public ICollection<PurchaseOrderProperty> PurchaseOrderProperty
        {
            get
            {
                _LazyLoader?.Load(this, nameof(PurchaseOrderProperty));
                _LoadInvoker?.Invoke(_PurchaseOrderProperty);
                return this._PurchaseOrderProperty;
            }
            set
            {
                this._PurchaseOrderProperty = value;
                (value as NotifyingHashSet<PurchaseOrderProperty>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        [field: NonSerialized]
        public event PropertyChangingEventHandler? PropertyChanging;

        /// <summary>
        /// Raised before every change; only the shared empty-name args are sent, so subscribers
        /// cannot tell which property is changing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// A new PropertyChangedEventArgs carries the changed name; OnCreated subscribes
        /// OnPropertyChangedEvent to this event.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Called by the NotifyingHashSet on add: PropertyChanging is raised on the order, then the
        /// line's back reference points here.
        /// </summary>
        private void attach_PurchaseOrderLine(PurchaseOrderLineBase entity)
        {
            this.SendPropertyChanging();
            entity.PurchaseOrder = this;
        }

        /// <summary>
        /// On removal the line's back reference is cleared, so the line no longer points to this
        /// order.
        /// </summary>
        private void detach_PurchaseOrderLine(PurchaseOrderLineBase entity)
        {
            this.SendPropertyChanging();
            entity.PurchaseOrder = null;
        }

        private void attach_PurchaseOrderProperty(PurchaseOrderProperty entity)
        {
            this.SendPropertyChanging();
            entity.PurchaseOrder = this;
        }

        private void detach_PurchaseOrderProperty(PurchaseOrderProperty entity)
        {
            this.SendPropertyChanging();
            entity.PurchaseOrder = null;
        }

        /// <summary>
        /// ??= keeps any service already set, such as one passed to the loader constructor; each
        /// factory is called only when its field is null.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges)
        {
            _LazyLoader ??= lazyLoader();
            _LoadInvoker ??= loadInvoker();
            _ForceDetectChanges ??= forceDetectChanges();
        }

        /// <summary>
        /// After this, navigation getters stop lazy loading and ForceDetectChanges does nothing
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
            _ForceDetectChanges?.ForceDetectChanges();
        }

        /// <summary>
        /// Writes the field directly, so no change events fire and change detection is not forced.
        /// </summary>
        void IEntityServices.ResetEntityId()
        {
            _RecordID = 0;
        }

        /// <summary>
        /// Navigation setters on other entities read this as the key to store.
        /// </summary>
        int IEntityServices.RealId => _RecordID;

        #region IBusinessDocument

        /// <summary>
        /// Built on first read and filled from PurchaseOrderProperty, which may lazy load; later
        /// reads return the same dictionary, including edits.
        /// </summary>
        public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
        {
            get
            {
                if (_propertiesEtd is null)
                {
                    _propertiesEtd = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
                    LazyLoadProperties();
                }

                return _propertiesEtd;
            }
        }

        #endregion

        /// <summary>
        /// this() runs first, so the copy starts with its own UID, collections and default Term
        /// before Copy overwrites them from source.
        /// </summary>
        protected PurchaseOrder(PurchaseOrder source) : this()
        {
            Copy(source);
        }

        /// <summary>
        /// True whenever ForeignCurrencyId has a value, whatever the currency code or exchange
        /// rate.
        /// </summary>
        public bool IsForeignPurchase => ForeignCurrencyId.HasValue;

        /// <summary>
        /// Rebuilt on every read. A value written through the returned object changes only that
        /// object's captured local; the next read starts again from the lines.
        /// </summary>
        public IMutableAmount InclusiveAmount
        {
            get
            {
                InitializeInclusiveAmount();
                return _inclusiveAmount;
            }
        }

        private void InitializeInclusiveAmount()
        {
            // Exclusive line total plus tax in local currency, captured once: lines totalling 100
            // with 10 tax give 110.
            var inclusiveAmount = ((IBaseTransferEventBase)this).Amount.Value + ((IVoucher)this).EffectiveTaxAmount.ValueInLocalCurrency;
            _inclusiveAmount = new MutableAmount(() => inclusiveAmount, V => inclusiveAmount = V);
        }

        /// <summary>
        /// Both ILineCollection views return the facet's single tracking collection, the same one
        /// exposed as TrackingLines and Lines.
        /// </summary>
        EntityTrackingCollection<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>
            ILineCollection<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>.Lines => _lineCollectionFacet.Lines;
        IEntityTrackingCollection ILineCollection.Lines => ((ILineCollection<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>)this).Lines;

        /// <summary>
        /// A null DeliveryIntention reads as DocumentAction.Quote; writes go through
        /// Convert.ToInt16 and then into the nullable int property.
        /// </summary>
        DocumentAction IShipping.DocumentActionIntended
        {
            get => DeliveryIntention.HasValue ? (DocumentAction)DeliveryIntention : DocumentAction.Quote;
            set => DeliveryIntention = Convert.ToInt16(value);
        }

        /// <summary>
        /// The same object as PropertiesTrackingDictionary, so reading Properties also triggers its
        /// lazy fill.
        /// </summary>
        public IDictionary<string, PropertyObject> Properties => PropertiesTrackingDictionary;

        #region IPurchaseOrder

        public Guid? LifecycleUID { get; set; }

        /// <summary>
        /// Alias for BackOrderedPurchaseEventId, so writes go through that setter and raise its
        /// change events.
        /// </summary>
        public int? BackOrderedEventId
        {
            get => BackOrderedPurchaseEventId;
            set => BackOrderedPurchaseEventId = value;
        }

        /// <summary>
        /// Fills UnitAmountInclusive on lines that lack it. Item lines are handled first, then
        /// IPurchaseOrderLine lines.
        /// </summary>
        public void SetNullInclusiveUnitAmounts()
        {
            bool isForeign = ForeignCurrencyId.HasValue;
            // A missing rate counts as 1, so a foreign order without a rate converts at par.
            decimal exchangeRate = CurrencyExchangeRate.GetValueOrDefault(decimal.One);

            foreach (IPurchaseOrderItemLine line in Lines.OfType<IPurchaseOrderItemLine>())
            {
                // Item lines that already have any inclusive amount, even zero, are left alone.
                if (line.UnitAmountInclusive.HasValue)
                    continue;

                // Tax is added only when there is a tax transaction, a nonzero unit count and a
                // discount other than 100%; these guards keep both divisions away from zero.
                // Back-ordered orders always take the plain unit amount below.
                if (!ViaBackOrder && line.TaxTransaction is not null && line.UnitCount != decimal.Zero && line.PercentDiscount != 100m)
                {
                    if (isForeign)
                    {
                        // Tax is multiplied by the rate and added to the foreign amount. Amount
                        // 90, tax 9, rate 2, 2 units, 10% discount: (90 + 18) / 2 / 0.9 = 60
                        // foreign.
                        line.UnitAmountInclusiveForeign = (line.AmountForeign.GetValueOrDefault() + line.TaxTransaction.EffectiveTaxAmount.Value * exchangeRate)
                                                          / line.UnitCount / (decimal.One - line.PercentDiscount / 100m);
                        // The foreign figure is divided back by the rate and rounded to 6 places,
                        // midpoint away from zero: 60 / 2 = 30 local.
                        line.UnitAmountInclusive = decimal.Round(line.UnitAmountInclusiveForeign.GetValueOrDefault() / exchangeRate, 6, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // Local case: amount 90, tax 9, 2 units, 10% discount gives 99 / 2 / 0.9 =
                        // 55 per unit.
                        line.UnitAmountInclusive = (line.Amount.Value + line.TaxTransaction.EffectiveTaxAmount.Value)
                                                   / line.UnitCount / (decimal.One - line.PercentDiscount / 100m);
                    }
                }
                else
                {
                    // Fallback when no tax calculation applies: the inclusive unit amount copies
                    // the exclusive one, and for foreign orders the foreign value too.
                    line.UnitAmountInclusive = line.UnitAmount.Value;
                    if (isForeign)
                        line.UnitAmountInclusiveForeign = line.UnitAmountForeign;
                }
            }

            foreach (IPurchaseOrderLine line in Lines.OfType<IPurchaseOrderLine>())
            {
                // This loop recomputes a zero inclusive amount as well as a missing one, unlike
                // the item-line loop above.
                if (line.UnitAmountInclusive.HasValue && line.UnitAmountInclusive != decimal.Zero)
                    continue;

                if (line.TaxTransaction is not null && line.UnitCount.GetValueOrDefault() != decimal.Zero && line.PercentDiscount != 100m)
                {
                    // A missing discount reads as 0, so the factor is 1; 25% gives 0.75.
                    decimal discountFactor = decimal.One - line.PercentDiscount.GetValueOrDefault() / 100m;
                    if (isForeign)
                    {
                        // Here the tax transaction's foreign tax is added directly, with no
                        // exchange-rate multiply, and the local figure is
                        // RoundingUtility.RoundUnitAmount of foreign over rate.
                        decimal inclusiveForeign = line.AmountForeign.GetValueOrDefault() + line.TaxTransaction.EffectiveTaxAmountForeign;
                        line.UnitAmountInclusiveForeign = inclusiveForeign / line.UnitCount / discountFactor;
                        line.UnitAmountInclusive = RoundingUtility.RoundUnitAmount(line.UnitAmountInclusiveForeign.GetValueOrDefault() / exchangeRate);
                    }
                    else
                    {
                        decimal inclusive = line.Amount.Value + line.TaxTransaction.EffectiveTaxAmount.Value;
                        line.UnitAmountInclusive = inclusive / line.UnitCount / discountFactor;
                    }
                    // Skips the plain-copy fallback below once the tax-inclusive figure has been
                    // set.
                    continue;
                }

                // Without tax data, foreign orders copy the foreign unit amount and convert it by
                // the rate; local orders copy UnitAmount as it is.
                if (isForeign)
                {
                    line.UnitAmountInclusiveForeign = line.UnitAmountForeign;
                    line.UnitAmountInclusive = RoundingUtility.RoundUnitAmount(line.UnitAmountInclusiveForeign.GetValueOrDefault() / exchangeRate);
                }
                else
                {
                    line.UnitAmountInclusive = line.UnitAmount;
                }
            }
        }

        /// <summary>
        /// Goes through the protected copy constructor, so the clone gets a fresh base state from
        /// this() and then Copy's values.
        /// </summary>
        public ISAPIPurchaseOrder Clone() => new PurchaseOrder(this);

        /// <summary>
        /// Another name for Description; assigning null stores an empty string, so this never
        /// writes null.
        /// </summary>
        [MapPropertyFrom(nameof(Description))]
        public string EventId
        {
            get => Description;
            set => Description = value ?? string.Empty;
        }

        /// <summary>
        /// The flag is not read; both overloads give the same result.
        /// </summary>
        public IdentifierSequenceEventType GetIdentifierSequenceEventType(bool useSeparateSequence)
        {
            return GetIdentifierSequenceEventType();
        }

        /// <summary>
        /// Orders the IsMiscellaneousVoucher extension accepts number from the miscellaneous
        /// purchase sequence; all others use the purchase sequence.
        /// </summary>
        public IdentifierSequenceEventType GetIdentifierSequenceEventType()
        {
            return this.IsMiscellaneousVoucher()
                ? IdentifierSequenceEventType.MiscellaneousPurchase
                : IdentifierSequenceEventType.Purchase;
        }

        public override int Id => RecordID;

        /// <summary>
        /// Derived from the credit terms and DateOccurred each time, so changing either moves the
        /// date.
        /// </summary>
        public DateTime DiscountDate => CreditTermsInternal.GetDiscountDate(DateOccurred);
        #endregion

        #region IPurchaseOrderVoucher

        /// <summary>
        /// Rebuilt on every read from the current inclusive amount, so it follows line and term
        /// changes.
        /// </summary>
        IAmount IVoucher.DiscountAmount
        {
            get
            {
                InitializeDiscountAmount();
                return _discountAmount;
            }
        }

        private void InitializeDiscountAmount()
        {
            // The discount is the credit terms' discount on the inclusive amount in local
            // currency, captured once in the closure.
            var discountAmount = CreditTermsInternal.GetDiscountAmount(((IAmount)InclusiveAmount).ValueInLocalCurrency);
            CreditTermsInternal.GetDiscountAmount(InclusiveAmount.Value);
            _discountAmount = new Amount(() => discountAmount);
        }

        public bool? NotInvolveReceiveItem
        {
            get => _notInvolveReceiveItem;
            set => _notInvolveReceiveItem = value;
        }

        /// <summary>
        /// Derived from the credit terms and DateOccurred on each read.
        /// </summary>
        public DateTime DueDate => CreditTermsInternal.GetDueDate(DateOccurred);

        /// <summary>
        /// Recreated on each read, but it reads and writes AllocatedAmount through the property, so
        /// writes persist and pass precision validation.
        /// </summary>
        IMutableAmount IOrderVoucher.PaidToDate
        {
            get
            {
                InitializePaidToDateAmount();
                return _paidToDateAmount;
            }
        }

        private void InitializePaidToDateAmount()
        {
            _paidToDateAmount = new MutableAmount(() => AllocatedAmount, V => AllocatedAmount = V);
        }

        /// <summary>
        /// Maps to AllocatedAmountForeign, so writes get the same 19,6 check.
        /// </summary>
        decimal IOrderVoucher.PaidToDateForeign
        {
            get => AllocatedAmountForeign;
            set => AllocatedAmountForeign = value;
        }
        #endregion

        /// <summary>
        /// Gets an <see cref="ITerm"/> interface for this <see cref="PurchaseOrder"/>.
        /// </summary>
        private TermVO CreditTermsInternal
        {
            // Built from Term only when nothing is cached; later changes to Term are not reflected
            // until the cache is replaced, as Copy does through the setter.
            get { return _termVO ?? (_termVO = this.Term.CreateValueObject()); }
            set { _termVO = value; }
        }

        /// <summary>
        /// Exposes the same cached value object that the save methods write back into Term.
        /// </summary>
        public ITerm CreditTerms => CreditTermsInternal;

        #region IBaseTransferEventBase

        /// <summary>
        /// Both interfaces share the single wrapper held in _amount.
        /// </summary>
        IAmount ITransferEvent.Amount => ((IBaseTransferEventBase)this).Amount;

        /// <summary>
        /// The wrapper is created once, but its delegate sums the current financial lines on every
        /// Value read.
        /// </summary>
        IAmount IBaseTransferEventBase.Amount
        {
            get
            {
                if (_amount is null)
                {
                    InitializeAmount();
                }

                return _amount;
            }
        }

        /// <summary>
        /// Recomputed on each read: foreign amounts of financial lines, with a missing foreign
        /// amount counted as 0.
        /// </summary>
        decimal? IBaseTransferEventBase.AmountForeign => GetExclusiveAmountForeignTotal(Lines.OfType<IPurchaseOrderFinancialLine>());

        decimal? ITransferEvent.AmountForeign => ((IBaseTransferEventBase)this).AmountForeign;

        private void InitializeAmount()
        {
            _amount = new Amount(() => GetExclusiveAmountTotal(Lines.OfType<IPurchaseOrderFinancialLine>()));
        }
        #endregion

        /// <summary>
        /// Public pass-through to the explicit IShipping member, so the null-as-Quote rule applies
        /// here too.
        /// </summary>
        public DocumentAction DocumentActionIntended
        {
            get => ((IShipping)this).DocumentActionIntended;
            set => ((IShipping)this).DocumentActionIntended = value;
        }
        /// <summary>
        /// Plain cast of the stored int, with no check that it names a defined action.
        /// </summary>
        public DocumentAction DocumentActionPerformed => (DocumentAction) DeliveryAction;

        /// <summary>
        /// DocumentActionHelper works out the next intended and performed actions from the one just
        /// done. DeliveryIntention must have a value: casting a null int? to the enum throws
        /// InvalidOperationException.
        /// </summary>
        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            var result = DocumentActionHelper
                         .GetNextActionIntended(documentActionPerformed, (DocumentAction)DeliveryIntention!, (DocumentAction)DeliveryAction);

            DeliveryIntention = (int)result.Item1;
            DeliveryAction = (int)result.Item2;
        }

        #region ITaxableVoucher
        /// <summary>
        /// Created once; its delegate sums the current lines' tax on each read.
        /// </summary>
        IAmount IVoucher.EffectiveTaxAmount
        {
            get
            {
                if (_effectiveTaxAmount is null)
                {
                    InitializeEffectiveTaxAmount();
                }

                return _effectiveTaxAmount;
            }
        }
        /// <summary>
        /// Computed fresh each read from lines that have a tax transaction; lines without one add
        /// nothing.
        /// </summary>
        public decimal EffectiveTaxAmountForeign => GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());

        private void InitializeEffectiveTaxAmount()
        {
            _effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }
        #endregion

        #region Persistence

        /// <summary>
        /// Order matters: line tax dates are set first, then the facet prepares the lines, then the
        /// terms are written back, then property rows are built, and only then are totals cached
        /// from the prepared lines.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            // Every line tax transaction takes the order's DateOccurred, so changing the date
            // before saving moves all line tax dates.
            Lines.OfType<IPurchaseOrderFinancialLine>()
                .Where(l => l.TaxTransaction is not null)
                .Select(l => l.TaxTransaction)
                .Cast<ISAPITaxTransaction>()
                .ForEach(t => t.Date = DateOccurred);

            _lineCollectionFacet.PrepareForInsert();

            // Copies the cached credit-terms value object into the Term row so edits made through
            // CreditTerms are saved.
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            // Property rows are built only if the dictionary was ever read; otherwise the
            // collection is saved as loaded.
            if (_propertiesEtd is not null)
            {
                PurchaseOrderProperty.AddRange(
                    from KeyValuePair<string, PropertyObject> p in _propertiesEtd
                    select Entities.PurchaseOrderProperty.CreatePurchaseOrderProperty(p.Key, p.Value));
            }

            // Cached columns are refreshed from the lines, so values set earlier by hand are
            // replaced on save.
            CachedAmount = GetAmount();
            CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;
            // Foreign caches are written only for foreign orders; on local orders they keep
            // whatever they held.
            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = ((IVoucher)this).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// Attach covers the base entities, the facet's lines together with Term, and every
        /// property row.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            IEnumerable<IPersistable> propertiesList = PurchaseOrderProperty.Cast<IPersistable>();
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(Term))
                .Concat(propertiesList);
        }

        /// <summary>
        /// Terms are written back before the facet prepares the lines, and properties are rebuilt
        /// before the cached totals are refreshed.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

            _lineCollectionFacet.PrepareForUpdate();
            PreparePropertiesForUpdate();

            CachedAmount = GetAmount();
            CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;
            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = ((IVoucher)this).EffectiveTaxAmountForeign;
            }
        }

        /// <summary>
        /// The facet's line changes are combined with the queued property inserts and deletes and
        /// then with the base's own changes.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return
                _lineCollectionFacet.GetChangeListForUpdate()
                    .MergeWith(_updateChangeList)
                    .MergeWith(base.GetChangeListForUpdate());
        }

        /// <summary>
        /// Queues every current property row for deletion before merging, so the order's properties
        /// go with it.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            PreparePropertiesForDelete();

            return
                _lineCollectionFacet.GetChangeListForDelete()
                                    .MergeWith(_updateChangeList)
                                    .MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// Keyed by Name; if two rows share a name, the later one in the collection wins.
        /// </summary>
        private void LazyLoadProperties()
        {
            foreach (PurchaseOrderProperty prop in PurchaseOrderProperty)
            {
                _propertiesEtd[prop.Name] = prop;
            }
        }

        /// <summary>
        /// Properties are replaced wholesale: every existing row is queued for delete, and a fresh
        /// row per dictionary entry is queued for insert.
        /// </summary>
        private void PreparePropertiesForUpdate()
        {
            if (_propertiesEtd is not null)
            {
                // The old rows are queued before Clear, since the collection no longer holds them
                // afterwards.
                PreparePropertiesForDelete();
                PurchaseOrderProperty.Clear();
                PurchaseOrderProperty.AddRange(
                    from KeyValuePair<string, PropertyObject> p in _propertiesEtd
                    select Entities.PurchaseOrderProperty.CreatePurchaseOrderProperty(p.Key, p.Value));

                // Only the newly created rows go into the insert list.
                _updateChangeList.InsertList.AddRange(PurchaseOrderProperty.Cast<IPersistable>());
            }
        }

        private void PreparePropertiesForDelete()
        {
            _updateChangeList.DeleteList.AddRange(PurchaseOrderProperty.Cast<IPersistable>());
        }

        #endregion

        #region Lines

        // Convenience proxies
        public EntityTrackingCollection<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>
            TrackingLines => _lineCollectionFacet.Lines;
        /// <summary>
        /// An IList view of the facet's tracking collection; the totals and
        /// SetNullInclusiveUnitAmounts all read lines through it.
        /// </summary>
        public IList<IPurchaseOrderLineBase> Lines => _lineCollectionFacet.Lines;
        #endregion

        #region Serialization

        /// <summary>
        /// Runs after deserialization, when the facet's delegates and the NonSerialized amount
        /// wrappers need rebuilding.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // The facet is serialized, but its delegates are supplied again so it reads this
            // instance's collection and dirty names.
            _lineCollectionFacet.InjectFuncDelegates(
                () => PurchaseOrderLine,
                () => DirtyPropertyNames);

            InitializeAmount();
            InitializeInclusiveAmount();

            // The discount wrapper needs credit terms, so it is built only when a Term is present.
            if (Term is not null)
                InitializeDiscountAmount();
            InitializeEffectiveTaxAmount();
            InitializePaidToDateAmount();
        }

        /// <summary>
        /// Deep copies properties, terms and the line facet, so edits on the copy do not reach
        /// other's dictionary, property rows, terms or facet.
        /// </summary>
        protected void Copy(PurchaseOrder other)
        {
            base.CopyEntity(other);

            if (other._propertiesEtd is not null)
            {
                // The dictionary is cloned only if other had built one; otherwise this copy fills
                // lazily from its copied property rows.
                _propertiesEtd = other._propertiesEtd.Clone();
            }

            // Each property row is cloned into this order's own collection, not shared with other.
            PurchaseOrderProperty.AddRange(
                from p in other.PurchaseOrderProperty
                select p.Clone());

            Address = other.Address;
            // The facet copy constructor takes other's facet but binds to this order's collection
            // and dirty names.
            _lineCollectionFacet = new LineCollectionFacet<IPurchaseOrderLineBase, ISAPIPurchaseOrderLineBase, PurchaseOrderLineBase>(other._lineCollectionFacet, this, () => PurchaseOrderLine, () => DirtyPropertyNames);
            // Goes through the setter, so the copy's cache is a clone and the Term-built fallback
            // is not used.
            CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Through the Term setter: the copy leaves the default Term from OnCreated and joins
            // the cloned Term's collection.
            Term = other.Term.Clone();
            NotInvolveReceiveItem = other.NotInvolveReceiveItem;
            // The totals are built for this copy on first read, from its own lines.
            _inclusiveAmount = other._inclusiveAmount;
            _paidToDateAmount = other._paidToDateAmount;
            _discountAmount = other._discountAmount;
            ViaBackOrder = other.ViaBackOrder;
        }

        /// <summary>
        /// Lines are summed in local currency, and an empty set gives 0.
        /// </summary>
        private static decimal GetExclusiveAmountTotal(IEnumerable<IPurchaseOrderFinancialLine> financeLines)
            => financeLines.Sum(l => l.Amount.ValueInLocalCurrency);

        /// <summary>
        /// A null foreign amount adds 0: lines of 50, null and 20 give 70.
        /// </summary>
        private static decimal GetExclusiveAmountForeignTotal(IEnumerable<IPurchaseOrderFinancialLine> financeLines)
            => financeLines.Sum(l => l.AmountForeign ?? decimal.Zero);

        /// <summary>
        /// Only lines with a tax transaction count; others add nothing.
        /// </summary>
        protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
            => financeLines.Where(l => l.TaxTransaction is not null).Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);

        protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
            => financeLines.Where(l => l.TaxTransaction is not null).Sum(l => l.TaxTransaction.EffectiveTaxAmountForeign);

        /// <summary>
        /// Negates both cached amounts through their setters, so events and precision checks apply,
        /// and then asks each line to reverse itself.
        /// </summary>
        public void Reverse()
        {
            CachedAmount = -CachedAmount;
            CachedAmountForeign = -CachedAmountForeign;

            foreach (var l in Lines)
            {
                ((ISAPIPurchaseOrderLineBase)l).Reverse();
            }
        }

        PurchaseOrderStatus IPurchaseOrder.Status
        {
            get => (PurchaseOrderStatus)Status;
            set => Status = (int)value;
        }

        /// <summary>
        /// Read by SetNullInclusiveUnitAmounts to take plain unit amounts on item lines; Copy
        /// carries it across.
        /// </summary>
        public bool ViaBackOrder { get; set; }


        /// <summary>
        /// Same sums as the Amount wrappers, taken on the spot; the save paths use them to fill the
        /// cached columns.
        /// </summary>
        protected decimal GetAmount() => GetExclusiveAmountTotal(Lines.OfType<IPurchaseOrderFinancialLine>());
        protected decimal GetAmountForeign() => GetExclusiveAmountForeignTotal(Lines.OfType<IPurchaseOrderFinancialLine>());
        #endregion

        #region Create from Dynamic(CheckLines/Quote/Sale/PickList/etc)

        /// <summary>
        /// Builds an order from a dynamic source by writing backing fields directly, so no setter
        /// validation, change events or change detection run.
        /// </summary>
        public static PurchaseOrder CreateFromDynamic(dynamic PurchaseOrderDynamic, ICollection<PurchaseOrderLineBase> OrderLineBases,
            Term term)
        {

            var dynamicVar = new PurchaseOrder();
            // Each assignment is bound at run time; a member missing from the source or a type
            // that cannot convert throws a runtime binder exception.
            dynamicVar._CachedAmount = PurchaseOrderDynamic.CachedAmount;
            dynamicVar._CachedAmountForeign = PurchaseOrderDynamic.CachedAmountForeign;
            dynamicVar._CachedTaxAmount = PurchaseOrderDynamic.CachedTaxAmount;
            dynamicVar._CachedTaxAmountForeign = PurchaseOrderDynamic.CachedTaxAmountForeign;
            dynamicVar._CardId = PurchaseOrderDynamic.CardId;
            dynamicVar._CategoryId = PurchaseOrderDynamic.CategoryId;
            dynamicVar._ChangeCtr = PurchaseOrderDynamic.ChangeCtr;
            dynamicVar._Comment = PurchaseOrderDynamic.Comment;
            dynamicVar._CurrencyExchangeRate = PurchaseOrderDynamic.CurrencyExchangeRate;
            dynamicVar._DateOccurred = PurchaseOrderDynamic.DateOccurred;
            dynamicVar._DeliveryAction = PurchaseOrderDynamic.DeliveryAction;
            dynamicVar._DeliveryIntention = PurchaseOrderDynamic.DeliveryIntention;
            dynamicVar._Description = PurchaseOrderDynamic.Description;
            dynamicVar._ForeignCurrencyId = PurchaseOrderDynamic.ForeignCurrencyId;
            dynamicVar._ForeignCurrencyCode = PurchaseOrderDynamic.ForeignCurrencyCode;
            dynamicVar._Memo = PurchaseOrderDynamic.Memo;
            dynamicVar._PromisedDate = PurchaseOrderDynamic.PromisedDate;
            dynamicVar._RecordID = PurchaseOrderDynamic.RecordID;
            dynamicVar._ReferenceForCard = PurchaseOrderDynamic.ReferenceForCard;
            dynamicVar._ShippingMethodId = PurchaseOrderDynamic.ShippingMethodId;
            dynamicVar._SourceTemplateId = PurchaseOrderDynamic.SourceTemplateId;
            dynamicVar._Status = PurchaseOrderDynamic.Status;
            dynamicVar._TermsId = PurchaseOrderDynamic.TermsId;
            dynamicVar._Address = PurchaseOrderDynamic.Address;
            dynamicVar._BackOrderedPurchaseEventId = PurchaseOrderDynamic.BackOrderedPurchaseEventId;
            dynamicVar._OriginatingQuoteId = PurchaseOrderDynamic.OriginatingQuoteId;
            dynamicVar._AllocatedAmountForeign = PurchaseOrderDynamic.AllocatedAmountForeign;
            dynamicVar._AllocatedAmount = PurchaseOrderDynamic.AllocatedAmount;
            // Replaces the UID and LastModified that OnCreated generated, so the order keeps the
            // source's identity.
            dynamicVar._UID = PurchaseOrderDynamic.UID;
            dynamicVar._LastModified = PurchaseOrderDynamic.LastModified;
            // A non-empty OrderLineBases is used as is, not copied; an empty one is swapped for a
            // new NotifyingHashSet. The facet reads whichever set ends up here through its
            // delegate.
            dynamicVar._PurchaseOrderLine = OrderLineBases.Count == 0 ? new NotifyingHashSet<PurchaseOrderLineBase>() : OrderLineBases;
            // The Term field is set directly, so the term's PurchaseOrder collection is not
            // updated and TermsId keeps the source's value.
            dynamicVar._Term = term;
            return dynamicVar;
        }

        #endregion

        /// <summary>
        /// A plain flag held on the object; nothing in this class reads it.
        /// </summary>
        public bool UseSuppliedUid { get; set; }
    }
}
