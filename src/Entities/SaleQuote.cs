/*
 * Models a sale quote mapped to the SaleQuote table, together with its lines, named properties and
 * credit term. Scalar setters ignore unchanged values and reject dates and decimals that the SQL
 * Server columns cannot hold. They then raise PropertyChanging and PropertyChanged and ask the
 * injected change-detection service to rescan. Navigation getters pull related rows through the
 * injected lazy loader, and their setters keep the matching id fields in step. Totals are derived
 * from the lines on demand. PrepareForInsert and PrepareForUpdate copy those totals into the
 * cached columns, write the term value object back into Term and rebuild property rows from the
 * tracking dictionary before change lists are collected.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Runtime.Serialization;
    using KeyAttribute = System.ComponentModel.DataAnnotations.KeyAttribute;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.BusinessLayer.API;
    using VALNEVIK.Huxley.BusinessLayer.API.Core;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Services.API.OrderQuotes;
    using VALNEVIK.Huxley.Services.API.Validation;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;
    
    
    /// <summary>
    /// Runtime serialization restores fields tagged NonSerialized (navigation references, injected
    /// services, lazily built amount objects, events) as null, and OnDeserialized rebuilds the
    /// facet delegates and amount objects. The Term reference, the term value object, the line and
    /// property collections, the properties dictionary and the pending change list carry no such
    /// tag, so they travel with the quote.
    /// </summary>
    [Serializable()]
    [Table("SaleQuote")]
    public class SaleQuote : BusinessObject, IBusinessEntity, VALNEVIK.Huxley.Utilities.Context.IEntity, INotifyPropertyChanging, INotifyPropertyChanged, IEntityServices, ISAPISaleQuote, ISaleQuote, ISaleQuoteVoucher, IQuoteVoucher<ISaleQuoteLineBase>, IQuoteVoucher, IVoucher, IBaseTransferEventBase, IBusinessDocument, IForeignCurrencyDetails, IAggregateRoot, IBusinessObject, IDomainObject, IEquatable<IDomainObject>, INotifyObjectPropertyChanged, VALNEVIK.Huxley.API.Core.IEntity, IRowVersion, IVoucher<ISaleQuoteLineBase>, ICloneable<ISAPISaleQuote>, IOccurredEvent, IEventRoot, ISale, ISalePurchaseRoot, IShipping, ITransferEvent, ISalePurchase, IMultiCurrencyEnabled, ILineCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>, ILineCollection, IEntityUidSupport, IEntityTimeStampSupport {
        
        /// <summary>
        /// Primary key value. RealId and Id both read it, and ResetEntityId writes zero straight
        /// into it without raising events.
        /// </summary>
        private int _RecordID;

        /// <summary>
        /// Row-version bytes mapped as the concurrency timestamp. The setter compares array
        /// references, so assigning a different array with identical bytes still counts as a change
        /// and raises events.
        /// </summary>
        private byte[] _ChangeCtr;

        private System.DateTime _DateOccurred;

        private string _Description;

        private string _Memo;

        private Nullable<int> _CategoryId;

        /// <summary>
        /// Snapshot of the exclusive total held in the CachedAmount column. PrepareForInsert and
        /// PrepareForUpdate overwrite it from the line-derived Amount, so a value set elsewhere is
        /// replaced at the next save preparation.
        /// </summary>
        private decimal _CachedAmount;

        /// <summary>
        /// Foreign counterpart of the cached total. The save preparation methods refresh it only
        /// when IsForeignSale is true, so for a local quote it keeps whatever value it already had.
        /// </summary>
        private decimal _CachedAmountForeign;

        private Nullable<int> _CardId;

        private string _Address;

        /// <summary>
        /// Stored numeric form of DocumentActionIntended; null reads back as DocumentAction.Create.
        /// </summary>
        private Nullable<int> _DeliveryIntention;

        /// <summary>
        /// Stored numeric form of DocumentActionPerformed. UpdateActionPerformed rewrites it
        /// together with DeliveryIntention.
        /// </summary>
        private int _DeliveryAction;

        /// <summary>
        /// A non-null value here is the only thing that makes IsForeignSale true. The Currency
        /// navigation setter writes it but leaves ForeignCurrencyCode untouched.
        /// </summary>
        private Nullable<int> _ForeignCurrencyId;

        private string _ForeignCurrencyCode;

        private string _ReferenceForCard;

        private Nullable<int> _SalesPersonId;

        private string _Comment;

        private Nullable<int> _ShippingMethodId;

        private Nullable<System.DateTime> _PromisedDate;

        private Nullable<int> _ReferralSourceId;

        private Nullable<int> _TermsId;

        /// <summary>
        /// Raw quote status. ISaleQuoteVoucher.Status exposes it as SaleQuoteStatus by plain
        /// casting in both directions.
        /// </summary>
        private int _Status;

        private Nullable<int> _SourceTemplateId;

        private decimal _CachedTaxAmount;

        private decimal _CachedTaxAmountForeign;

        /// <summary>
        /// Held in a decimal(19,8) column, so the setter allows at most 11 digits before the
        /// decimal point; null skips that check.
        /// </summary>
        private Nullable<decimal> _CurrencyExchangeRate;

        private Nullable<int> _ActivitySlipTransactionId;
                    
        /// <summary>
        /// Navigation references like this one are not serialized. After deserialization their
        /// getters return null unless a lazy loader has been set again.
        /// </summary>
        [NonSerialized()]
        private ActivitySlipTransaction _ActivitySlipTransaction;

        [NonSerialized()]
        private Card _Card;
        
        [NonSerialized()]
        private Card _SalesPerson;

        [NonSerialized()]
        private Category _Category;
        
        [NonSerialized()]
        private Currency _Currency;

        [NonSerialized()]
        private ReferralSource _ReferralSource;
        
        [NonSerialized()]
        private SaleQuoteTemplate _SaleQuoteTemplate;
        
        [NonSerialized()]
        private ShippingMethod _ShippingMethod;

        /// <summary>
        /// Unlike the other navigation fields, the credit term is serialized with the quote. The
        /// Term setter also keeps the term's own SaleQuote collection in step.
        /// </summary>
        private Term _Term;

        /// <summary>
        /// OnCreated assigns a fresh Guid to each new instance, and CreateFromDynamic overwrites it
        /// with the loaded value.
        /// </summary>
        private Nullable<System.Guid> _UID;

        private System.DateTime _LastModified;

        private string _DeclinedReason;

        /// <summary>
        /// Stored beside Status. Only its setter and CreateFromDynamic write it, so callers are
        /// responsible for keeping it current.
        /// </summary>
        private int _PreviousStatus;

        /// <summary>
        /// The constructor makes this a NotifyingHashSet whose add and remove callbacks set or
        /// clear each line's SaleQuote back-reference. The line facet reaches it only through a
        /// delegate that reads SaleQuoteLine.
        /// </summary>
        private ICollection<SaleQuoteLineBase> _SaleQuoteLine;

        private ICollection<SaleQuoteProperty> _SaleQuoteProperty;
        
        /// <summary>
        /// Supplied by the two-argument constructor or SetServices. While it is null, navigation
        /// and collection getters just return their backing fields.
        /// </summary>
        [NonSerialized]
        protected ILazyLoader _LazyLoader;

        [NonSerialized]
        protected ILoadInvoker _LoadInvoker;

        /// <summary>
        /// Every setter asks this service to rescan. It is set only through SetServices, so a quote
        /// built with the two-argument constructor forces no detection until SetServices runs.
        /// </summary>
        [NonSerialized]
        protected IForceDetectChanges _ForceDetectChanges;

        /// <summary>
        /// A single shared instance with an empty property name is passed for every
        /// PropertyChanging event, so changing listeners cannot tell which property is about to
        /// change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
        
        [field: NonSerialized()]
        public event PropertyChangingEventHandler PropertyChanging;
        
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        public SaleQuote() {
            this._ActivitySlipTransaction = null;
            this._Card = null;
            this._SalesPerson = null;
            this._Category = null;
            this._Currency = null;
            this._ReferralSource = null;
            this._SaleQuoteTemplate = null;
            this._ShippingMethod = null;
            this._Term = null;
            // The set receives this quote as owner plus attach and detach callbacks. Adding a line
            // points its SaleQuote at this quote and removing one clears it; the property set
            // below is wired the same way.
            this._SaleQuoteLine = new NotifyingHashSet<SaleQuoteLineBase>(this, new Action<SaleQuoteLineBase>(this.attach_SaleQuoteLine), new Action<SaleQuoteLineBase>(this.detach_SaleQuoteLine));
            this._SaleQuoteProperty = new NotifyingHashSet<SaleQuoteProperty>(this, new Action<SaleQuoteProperty>(this.attach_SaleQuoteProperty), new Action<SaleQuoteProperty>(this.detach_SaleQuoteProperty));
            // Runs after both sets exist because it builds the line facet over SaleQuoteLine and
            // then assigns a new Term through the setter.
            this.OnCreated();
        }

        /// <summary>
        /// SetServices fills only the slots that are still empty, so it keeps the services passed
        /// here. Change detection stays off until SetServices supplies it.
        /// </summary>
        public SaleQuote(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this() {
            this._LazyLoader = lazyLoader;
            this._LoadInvoker = loadInvoker;
        }

        [MappedAttribute()][Key()][Column("RecordID")]
        public int RecordID {
            get {
                return this._RecordID;
            }
            set {
                // Equal values return here with no events and no forced change detection.
                // Otherwise the steps are PropertyChanging, store, PropertyChanged, then a rescan
                // request, and every scalar setter below repeats that sequence.
                if ((this._RecordID != value)) {
                    // Raised before the field changes so listeners can still read the old value.
                    this.SendPropertyChanging();
                    this._RecordID = value;
                    this.SendPropertyChanged("RecordID");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Timestamp()][Column("ChangeCtr")]
        public byte[] ChangeCtr {
            get {
                return this._ChangeCtr;
            }
            set {
                if ((this._ChangeCtr != value)) {
                    this.SendPropertyChanging();
                    this._ChangeCtr = value;
                    this.SendPropertyChanged("ChangeCtr");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("DateOccurred", TypeName="datetime")]
        public System.DateTime DateOccurred {
            get {
                return this._DateOccurred;
            }
            set {
                if ((this._DateOccurred != value)) {
                    // Values outside SqlDateTime's range, such as DateTime.MinValue, are rejected
                    // with HuxleyDataException. The check runs after the equality test, so writing
                    // DateTime.MinValue into a fresh quote, whose field already holds it, returns
                    // early without throwing.
                    if (((value < SqlDateTime.MinValue.Value) 
                                || (value > SqlDateTime.MaxValue.Value))) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._DateOccurred = value;
                    this.SendPropertyChanged("DateOccurred");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// The 255 limit is declared by attribute only; this setter stores longer strings without
        /// checking them.
        /// </summary>
        [MappedAttribute()][StringLength(255)][Column("Description")]
        public string Description {
            get {
                return this._Description;
            }
            set {
                if ((this._Description != value)) {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][StringLength(255)][Column("Memo")]
        public string Memo {
            get {
                return this._Memo;
            }
            set {
                if ((this._Memo != value)) {
                    this.SendPropertyChanging();
                    this._Memo = value;
                    this.SendPropertyChanged("Memo");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("CategoryId")]
        public Nullable<int> CategoryId {
            get {
                return this._CategoryId;
            }
            set {
                if ((this._CategoryId != value)) {
                    this.SendPropertyChanging();
                    this._CategoryId = value;
                    this.SendPropertyChanged("CategoryId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("CachedAmount")]
        public decimal CachedAmount {
            get {
                return this._CachedAmount;
            }
            set {
                if ((this._CachedAmount != value)) {
                    // Try to cast value to sql decimal to check whether the value is
                    // too large for sql decimal( 19,6 ). If correct, ignoring the result.
                    // If not correct, Out of range exception will be thrown.
                    try {
                        // decimal(19,6) leaves 13 digits before the point, so 9999999999999.99
                        // passes and 10000000000000 fails. The field still receives the original
                        // value, so any digits past the sixth decimal place stay in memory.
                        SqlDecimal result = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex) {
                        // Any conversion failure reaches callers as a HuxleyDataException carrying
                        // the out-of-range code, with the conversion exception passed along.
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedAmount = value;
                    this.SendPropertyChanged("CachedAmount");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("CachedAmountForeign")]
        public decimal CachedAmountForeign {
            get {
                return this._CachedAmountForeign;
            }
            set {
                if ((this._CachedAmountForeign != value)) {
                    // Try to cast value to sql decimal to check whether the value is
                    // too large for sql decimal( 19,6 ). If correct, ignoring the result.
                    // If not correct, Out of range exception will be thrown.
                    try {
                        // Same 13-integer-digit limit as CachedAmount, applied to the foreign
                        // total.
                        SqlDecimal result = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedAmountForeign = value;
                    this.SendPropertyChanged("CachedAmountForeign");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("CardId")]
        public Nullable<int> CardId {
            get {
                return this._CardId;
            }
            set {
                if ((this._CardId != value)) {
                    this.SendPropertyChanging();
                    this._CardId = value;
                    this.SendPropertyChanged("CardId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][StringLength(4000)][Column("Address")]
        public string Address {
            get {
                return this._Address;
            }
            set {
                if ((this._Address != value)) {
                    this.SendPropertyChanging();
                    this._Address = value;
                    this.SendPropertyChanged("Address");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("DeliveryIntention")]
        public Nullable<int> DeliveryIntention {
            get {
                return this._DeliveryIntention;
            }
            set {
                if ((this._DeliveryIntention != value)) {
                    this.SendPropertyChanging();
                    this._DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("DeliveryAction")]
        public int DeliveryAction {
            get {
                return this._DeliveryAction;
            }
            set {
                if ((this._DeliveryAction != value)) {
                    this.SendPropertyChanging();
                    this._DeliveryAction = value;
                    this.SendPropertyChanged("DeliveryAction");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("ForeignCurrencyId")]
        public Nullable<int> ForeignCurrencyId {
            get {
                return this._ForeignCurrencyId;
            }
            set {
                if ((this._ForeignCurrencyId != value)) {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyId = value;
                    this.SendPropertyChanged("ForeignCurrencyId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][StringLength(3)][Column("ForeignCurrencyCode")]
        public string ForeignCurrencyCode {
            get {
                return this._ForeignCurrencyCode;
            }
            set {
                if ((this._ForeignCurrencyCode != value)) {
                    this.SendPropertyChanging();
                    this._ForeignCurrencyCode = value;
                    this.SendPropertyChanged("ForeignCurrencyCode");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][StringLength(255)][Column("ReferenceForCard")]
        public string ReferenceForCard {
            get {
                return this._ReferenceForCard;
            }
            set {
                if ((this._ReferenceForCard != value)) {
                    this.SendPropertyChanging();
                    this._ReferenceForCard = value;
                    this.SendPropertyChanged("ReferenceForCard");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("SalesPersonId")]
        public Nullable<int> SalesPersonId {
            get {
                return this._SalesPersonId;
            }
            set {
                if ((this._SalesPersonId != value)) {
                    this.SendPropertyChanging();
                    this._SalesPersonId = value;
                    this.SendPropertyChanged("SalesPersonId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][StringLength(2000)][Column("Comment")]
        public string Comment {
            get {
                return this._Comment;
            }
            set {
                if ((this._Comment != value)) {
                    this.SendPropertyChanging();
                    this._Comment = value;
                    this.SendPropertyChanged("Comment");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("ShippingMethodId")]
        public Nullable<int> ShippingMethodId {
            get {
                return this._ShippingMethodId;
            }
            set {
                if ((this._ShippingMethodId != value)) {
                    this.SendPropertyChanging();
                    this._ShippingMethodId = value;
                    this.SendPropertyChanged("ShippingMethodId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("PromisedDate", TypeName="datetime")]
        public Nullable<System.DateTime> PromisedDate {
            get {
                return this._PromisedDate;
            }
            set {
                if ((this._PromisedDate != value)) {
                    // Null clears the promised date without a range check; only a present value
                    // must fall within SqlDateTime's range.
                    if ((value.HasValue == true)) {
                        if (((value.Value < SqlDateTime.MinValue.Value) 
                                    || (value.Value > SqlDateTime.MaxValue.Value))) {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, "Invalid Date", value);
                        }
                    }
                    this.SendPropertyChanging();
                    this._PromisedDate = value;
                    this.SendPropertyChanged("PromisedDate");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("ReferralSourceId")]
        public Nullable<int> ReferralSourceId {
            get {
                return this._ReferralSourceId;
            }
            set {
                if ((this._ReferralSourceId != value)) {
                    this.SendPropertyChanging();
                    this._ReferralSourceId = value;
                    this.SendPropertyChanged("ReferralSourceId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("TermsId")]
        public Nullable<int> TermsId {
            get {
                return this._TermsId;
            }
            set {
                if ((this._TermsId != value)) {
                    this.SendPropertyChanging();
                    this._TermsId = value;
                    this.SendPropertyChanged("TermsId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("Status")]
        public int Status {
            get {
                return this._Status;
            }
            set {
                if ((this._Status != value)) {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("SourceTemplateId")]
        public Nullable<int> SourceTemplateId {
            get {
                return this._SourceTemplateId;
            }
            set {
                if ((this._SourceTemplateId != value)) {
                    this.SendPropertyChanging();
                    this._SourceTemplateId = value;
                    this.SendPropertyChanged("SourceTemplateId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("CachedTaxAmount")]
        public decimal CachedTaxAmount {
            get {
                return this._CachedTaxAmount;
            }
            set {
                if ((this._CachedTaxAmount != value)) {
                    // Try to cast value to sql decimal to check whether the value is
                    // too large for sql decimal( 19,6 ). If correct, ignoring the result.
                    // If not correct, Out of range exception will be thrown.
                    try {
                        // Same decimal(19,6) limit as CachedAmount; PrepareForInsert and
                        // PrepareForUpdate trip it if the summed line tax is too large.
                        SqlDecimal result = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedTaxAmount = value;
                    this.SendPropertyChanged("CachedTaxAmount");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()][Column("CachedTaxAmountForeign")]
        public decimal CachedTaxAmountForeign {
            get {
                return this._CachedTaxAmountForeign;
            }
            set {
                if ((this._CachedTaxAmountForeign != value)) {
                    // Try to cast value to sql decimal to check whether the value is
                    // too large for sql decimal( 19,6 ). If correct, ignoring the result.
                    // If not correct, Out of range exception will be thrown.
                    try {
                        // Same limit again, applied to the foreign tax total, which is written
                        // only for foreign sales.
                        SqlDecimal result = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value), 19, 6);
                    }
                    catch (Exception ex) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, ex);
                    }
                    this.SendPropertyChanging();
                    this._CachedTaxAmountForeign = value;
                    this.SendPropertyChanged("CachedTaxAmountForeign");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("CurrencyExchangeRate")]
        public Nullable<decimal> CurrencyExchangeRate {
            get {
                return this._CurrencyExchangeRate;
            }
            set {
                if ((this._CurrencyExchangeRate != value)) {
                    // Null skips the conversion test. With scale 8 only 11 integer digits fit, so
                    // 12345678901.5 passes and 123456789012 fails.
                    if ((value.HasValue == true)) {
                        // Try to cast value to sql decimal to check whether the value is
                        // too large for sql decimal( 19,8 ). If correct, ignoring the result.
                        // If not correct, Out of range exception will be thrown.
                        try {
                            SqlDecimal result = SqlDecimal.ConvertToPrecScale(new SqlDecimal(value.Value), 19, 8);
                        }
                        catch (Exception ex) {
                            throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, ex);
                        }
                    }
                    this.SendPropertyChanging();
                    this._CurrencyExchangeRate = value;
                    this.SendPropertyChanged("CurrencyExchangeRate");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("ActivitySlipTransactionId")]
        public Nullable<int> ActivitySlipTransactionId {
            get {
                return this._ActivitySlipTransactionId;
            }
            set {
                if ((this._ActivitySlipTransactionId != value)) {
                    this.SendPropertyChanging();
                    this._ActivitySlipTransactionId = value;
                    this.SendPropertyChanged("ActivitySlipTransactionId");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private ActivitySlipTransaction ActivitySlipTransaction {
            get {
                // The loader is asked to fill the field by navigation name, then the load invoker
                // receives the current field value. With no services both steps are skipped and
                // the field is returned as it is; every navigation getter below works the same
                // way.
                this._LazyLoader?.Load(this, "ActivitySlipTransaction");
                this._LoadInvoker?.Invoke(this._ActivitySlipTransaction);
                return this._ActivitySlipTransaction;
            }
            set {
                if ((this._ActivitySlipTransaction != value)) {
                    this.SendPropertyChanging();
                    this._ActivitySlipTransaction = value;
                    this.SendPropertyChanged("ActivitySlipTransaction");
                    // The id field is written directly, after PropertyChanged for the navigation,
                    // so no ActivitySlipTransactionId events fire; null clears the id. The
                    // navigation setters below, apart from Term, follow the same order.
                    if ((value != null)) {
                        this._ActivitySlipTransactionId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._ActivitySlipTransactionId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Card Card {
            get {
                this._LazyLoader?.Load(this, "Card");
                this._LoadInvoker?.Invoke(this._Card);
                return this._Card;
            }
            set {
                if ((this._Card != value)) {
                    this.SendPropertyChanging();
                    this._Card = value;
                    this.SendPropertyChanged("Card");
                    // Card and SalesPerson share the Card type but write separate ids, CardId here
                    // and SalesPersonId in the next setter.
                    if ((value != null)) {
                        this._CardId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._CardId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Card SalesPerson {
            get {
                this._LazyLoader?.Load(this, "SalesPerson");
                this._LoadInvoker?.Invoke(this._SalesPerson);
                return this._SalesPerson;
            }
            set {
                if ((this._SalesPerson != value)) {
                    this.SendPropertyChanging();
                    this._SalesPerson = value;
                    this.SendPropertyChanged("SalesPerson");
                    if ((value != null)) {
                        this._SalesPersonId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._SalesPersonId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Category Category {
            get {
                this._LazyLoader?.Load(this, "Category");
                this._LoadInvoker?.Invoke(this._Category);
                return this._Category;
            }
            set {
                if ((this._Category != value)) {
                    this.SendPropertyChanging();
                    this._Category = value;
                    this.SendPropertyChanged("Category");
                    if ((value != null)) {
                        this._CategoryId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._CategoryId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private Currency Currency {
            get {
                this._LazyLoader?.Load(this, "Currency");
                this._LoadInvoker?.Invoke(this._Currency);
                return this._Currency;
            }
            set {
                if ((this._Currency != value)) {
                    this.SendPropertyChanging();
                    this._Currency = value;
                    this.SendPropertyChanged("Currency");
                    // Only ForeignCurrencyId follows the navigation; ForeignCurrencyCode and
                    // CurrencyExchangeRate keep their old values. Because RealId is an int, any
                    // non-null currency makes IsForeignSale true.
                    if ((value != null)) {
                        this._ForeignCurrencyId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._ForeignCurrencyId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private ReferralSource ReferralSource {
            get {
                this._LazyLoader?.Load(this, "ReferralSource");
                this._LoadInvoker?.Invoke(this._ReferralSource);
                return this._ReferralSource;
            }
            set {
                if ((this._ReferralSource != value)) {
                    this.SendPropertyChanging();
                    this._ReferralSource = value;
                    this.SendPropertyChanged("ReferralSource");
                    if ((value != null)) {
                        this._ReferralSourceId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._ReferralSourceId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private SaleQuoteTemplate SaleQuoteTemplate {
            get {
                this._LazyLoader?.Load(this, "SaleQuoteTemplate");
                this._LoadInvoker?.Invoke(this._SaleQuoteTemplate);
                return this._SaleQuoteTemplate;
            }
            set {
                if ((this._SaleQuoteTemplate != value)) {
                    this.SendPropertyChanging();
                    this._SaleQuoteTemplate = value;
                    this.SendPropertyChanged("SaleQuoteTemplate");
                    if ((value != null)) {
                        // The template's id is stored in SourceTemplateId, whose name differs from
                        // the navigation's.
                        this._SourceTemplateId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._SourceTemplateId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        private ShippingMethod ShippingMethod {
            get {
                this._LazyLoader?.Load(this, "ShippingMethod");
                this._LoadInvoker?.Invoke(this._ShippingMethod);
                return this._ShippingMethod;
            }
            set {
                if ((this._ShippingMethod != value)) {
                    this.SendPropertyChanging();
                    this._ShippingMethod = value;
                    this.SendPropertyChanged("ShippingMethod");
                    if ((value != null)) {
                        this._ShippingMethodId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._ShippingMethodId = default(Nullable<int>);
                    }
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        public Term Term {
            get {
                this._LazyLoader?.Load(this, "Term");
                this._LoadInvoker?.Invoke(this._Term);
                return this._Term;
            }
            set {
                // The old term is captured before the field changes so that this quote can be
                // removed from that term's SaleQuote collection.
                Term previousValue = this._Term;
                if ((this._Term != value)) {
                    this.SendPropertyChanging();
                    if ((previousValue != null)) {
                        // The field is cleared before Remove is called, so this quote no longer
                        // points at the old term while that call runs.
                        this._Term = null;
                        previousValue.SaleQuote.Remove(this);
                    }
                    this._Term = value;
                    if ((value != null)) {
                        // Adds this quote to the new term's collection so both sides of the link
                        // agree. Unlike the other navigation setters, PropertyChanged for Term
                        // fires only after the id is updated. The cached value object behind
                        // CreditTerms is not rebuilt here.
                        value.SaleQuote.Add(this);
                        this._TermsId = ((IEntityServices)(value)).RealId;
                    }
                    else {
                        this._TermsId = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Term");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("UID")]
        public System.Nullable<System.Guid> UID {
            get {
                return this._UID;
            }
            set {
                if (this._UID != value) {
                    this.SendPropertyChanging();
                    this._UID = value;
                    this.SendPropertyChanged("UID");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("LastModified", TypeName="datetime")]
        public System.DateTime LastModified {
            get {
                return this._LastModified;
            }
            set {
                if ((this._LastModified != value)) {
                    // Same SqlDateTime range rule as DateOccurred. OnCreated seeds the field
                    // directly and so bypasses this check.
                    if (((value < SqlDateTime.MinValue.Value) 
                                || (value > SqlDateTime.MaxValue.Value))) {
                        throw new VALNEVIK.Huxley.API.HuxleyDataException(ExceptionCodes.HuxleyDataException_OutOfRangeValue, "Invalid Date", value);
                    }
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][StringLength(2000)][Column("DeclinedReason")]
        public string DeclinedReason {
            get {
                return this._DeclinedReason;
            }
            set {
                if ((this._DeclinedReason != value)) {
                    this.SendPropertyChanging();
                    this._DeclinedReason = value;
                    this.SendPropertyChanged("DeclinedReason");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()][Column("PreviousStatus")]
        public int PreviousStatus {
            get {
                return this._PreviousStatus;
            }
            set {
                if ((this._PreviousStatus != value)) {
                    this.SendPropertyChanging();
                    this._PreviousStatus = value;
                    this.SendPropertyChanged("PreviousStatus");
                    ((IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }
        
        [MappedAttribute()]
        public ICollection<SaleQuoteLineBase> SaleQuoteLine {
            get {
                this._LazyLoader?.Load(this, "SaleQuoteLine");
                this._LoadInvoker?.Invoke(this._SaleQuoteLine);
                return this._SaleQuoteLine;
            }
            set {
                // Replacing the set has no equality guard and raises no property events. Only a
                // NotifyingHashSet gets this quote injected as owner; any other collection is
                // stored unwired. The line facet holds a delegate that reads this property, not
                // the set itself, so it follows the replacement.
                this._SaleQuoteLine = value;
                (value as NotifyingHashSet<SaleQuoteLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        [MappedAttribute()]
        public ICollection<SaleQuoteProperty> SaleQuoteProperty {
            get {
                this._LazyLoader?.Load(this, "SaleQuoteProperty");
                this._LoadInvoker?.Invoke(this._SaleQuoteProperty);
                return this._SaleQuoteProperty;
            }
            set {
                this._SaleQuoteProperty = value;
                (value as NotifyingHashSet<SaleQuoteProperty>)?.InjectEntityServices(this);
                ((IEntityServices)(this)).ForceDetectChanges();
            }
        }
        
        /// <summary>
        /// Lets other entities read this quote's key the same way this class reads RealId from its
        /// related entities; it is zero until a key is assigned.
        /// </summary>
        int IEntityServices.RealId
        {
            get
            {
                return this._RecordID;
            }
        }
        
        /// <summary>
        /// Called before each field write and by the attach and detach callbacks. Being virtual, a
        /// derived type can override how change notification is raised.
        /// </summary>
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// A new args object is built for each event and carries the property name, unlike the
        /// shared changing args.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Invoked by the NotifyingHashSet when a line is added. It raises PropertyChanging for the
        /// quote, with no matching PropertyChanged, and points the line back at this quote.
        /// </summary>
        private void attach_SaleQuoteLine(SaleQuoteLineBase entity) {
            this.SendPropertyChanging();
            entity.SaleQuote = this;
        }

        /// <summary>
        /// Counterpart for removal: clears the line's back-reference after raising
        /// PropertyChanging.
        /// </summary>
        private void detach_SaleQuoteLine(SaleQuoteLineBase entity) {
            this.SendPropertyChanging();
            entity.SaleQuote = null;
        }

        /// <summary>
        /// Same wiring for property rows: on add, the row's SaleQuote is set to this quote.
        /// </summary>
        private void attach_SaleQuoteProperty(SaleQuoteProperty entity) {
            this.SendPropertyChanging();
            entity.SaleQuote = this;
        }

        private void detach_SaleQuoteProperty(SaleQuoteProperty entity) {
            this.SendPropertyChanging();
            entity.SaleQuote = null;
        }
        
        /// <summary>
        /// Each factory is called only when its slot is empty. Services already present, for
        /// example from the two-argument constructor, are kept, and repeated calls replace nothing.
        /// </summary>
        void IEntityServices.SetServices(Func<ILazyLoader> lazyLoader, Func<ILoadInvoker> loadInvoker, Func<IForceDetectChanges> forceDetectChanges) {
            if (this._LazyLoader == null) {
                this._LazyLoader = lazyLoader();
            }
            if (this._LoadInvoker == null) {
                this._LoadInvoker = loadInvoker();
            }
            if (this._ForceDetectChanges == null) {
                this._ForceDetectChanges = forceDetectChanges();
            }
        }
        
        /// <summary>
        /// Afterwards getters return their backing fields without loading, and setters force no
        /// change detection until SetServices runs again.
        /// </summary>
        void IEntityServices.ClearServices() {
            this._LazyLoader = null;
            this._LoadInvoker = null;
            this._ForceDetectChanges = null;
        }
        
        /// <summary>
        /// Every setter routes its rescan request through here; with no service attached the call
        /// does nothing.
        /// </summary>
        void IEntityServices.ForceDetectChanges() {
            this._ForceDetectChanges?.ForceDetectChanges();
        }
        
        /// <summary>
        /// Writes the field directly, so no events fire and no rescan is forced; Id and RealId then
        /// read zero.
        /// </summary>
        void IEntityServices.ResetEntityId() {
            this._RecordID = default(int);
        }

        private void OnCreated() {
            // Runs on every construction path, including the copying constructor and
            // CreateFromDynamic. CreateFromDynamic later overwrites both UID and LastModified with
            // loaded values.
            this._UID = System.Guid.NewGuid();
            this._LastModified = VALNEVIK.Huxley.Utilities.DateUtility.NowForServices();
            // The facet gets delegates rather than the collection, so it always reads whatever
            // SaleQuoteLine and DirtyPropertyNames return at the time. OnDeserialized rebinds the
            // same pair.
            this._lineCollectionFacet = new LineCollectionFacet<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase, SaleQuoteSubTotalLine>(
                this,
                () => this.SaleQuoteLine,
                () => this.DirtyPropertyNames);
            // Subscribed before the Term assignment below, so the handler already receives that
            // Term change.
            this.PropertyChanged += this.OnPropertyChangedEvent;
            // Goes through the Term setter, so the new term's SaleQuote collection gains this
            // quote and TermsId takes the new term's RealId.
            this.Term = new Term();
        }

        /// <summary>
        /// Stays null until PropertiesTrackingDictionary is first read. The save methods test it
        /// for null to decide whether property rows need rebuilding.
        /// </summary>
        private EntityTrackingDictionary<string, PropertyObject, PropertyObject> _propertiesEtd;

        public IEntityTrackingDictionary<string, PropertyObject> PropertiesTrackingDictionary
        {
            get
            {
                // First access creates the dictionary and fills it from the SaleQuoteProperty
                // rows, which may lazy-load that collection.
                if (_propertiesEtd == null)
                {
                    _propertiesEtd = new EntityTrackingDictionary<string, PropertyObject, PropertyObject>();
                    LazyLoadProperties();
                }
                return _propertiesEtd;
            }
        }

        /// <summary>
        /// Returns the same object as PropertiesTrackingDictionary as a plain dictionary, so
        /// reading it also triggers the first-time fill.
        /// </summary>
        public IDictionary<string, PropertyObject> Properties
        {
            get => this.PropertiesTrackingDictionary;
        }

        [VALNEVIK.Huxley.BusinessLayer.Core.MapPropertyFrom("Description")]
        public string EventId
        {
            get => Description;
            // A null id is stored as an empty string, so EventId never writes null into
            // Description, whereas the Description setter would.
            set => Description = value ?? string.Empty;
        }

        public override int Id
        {
            get => this.RecordID;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the UID, Term and line facet made by
        /// OnCreated exist before Copy overwrites the parts it carries over.
        /// </summary>
        protected SaleQuote(SaleQuote source) : this() =>
            this.Copy(source);

        public ISAPISaleQuote Clone()
        {
            // The clone's line facet, term, term value object, property rows and properties
            // dictionary are produced in Copy by Clone calls or a new facet.
            return new SaleQuote(this);
        }

        protected void Copy(SaleQuote other)
        {
            this.CopyEntity(other);
            // The dictionary is cloned only if the source had created one; otherwise the clone
            // builds its own from its rows on first access.
            if (other._propertiesEtd != null)
            {
                this._propertiesEtd = other._propertiesEtd.Clone();
            }
            // Reads the source's SaleQuoteProperty, lazy-loading it if needed, and adds a clone of
            // each row to this quote's set.
            this.SaleQuoteProperty.AddRange(other.SaleQuoteProperty.Select(p => p.Clone()));
            this.Address = other.Address;
            // Replaces the facet made in OnCreated with one derived from the source's facet, with
            // delegates bound to this quote rather than the source.
            this._lineCollectionFacet = new LineCollectionFacet<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>(
                other._lineCollectionFacet,
                this,
                () => this.SaleQuoteLine,
                () => this.DirtyPropertyNames);
            // The value object is copied before Term is assigned, and the Term setter leaves it
            // alone, so the copied credit terms survive. Assigning the cloned Term also takes this
            // quote out of the term OnCreated made and adds it to the clone.
            this.CreditTermsInternal = other.CreditTermsInternal.Clone();
            this.Term = other.Term.Clone();
            this.UseSuppliedUid = other.UseSuppliedUid;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Rebinds the facet's delegates to this deserialized instance, matching those set in
            // OnCreated.
            this._lineCollectionFacet.InjectFuncDelegates(
                () => this.SaleQuoteLine,
                () => this.DirtyPropertyNames);
            // Rebuilt first and outside any try because it only wraps a delegate over the lines,
            // and the inclusive amount below reads it.
            this.InitializeAmount();
            // An InvalidOperationException from any of these initializers is swallowed and leaves
            // that field null. The discount and tax getters rebuild theirs when they find null,
            // and InclusiveAmount rebuilds on every read.
            try
            {
                this.InitializeInclusiveAmount();
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                this.InitializeDiscountAmount();
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                this.InitializeEffectiveTaxAmount();
            }
            catch (InvalidOperationException)
            {
            }
        }

        public bool IsForeignSale
        {
            // Only ForeignCurrencyId decides this; a currency code or exchange rate without an id
            // still counts as a local sale.
            get => this.ForeignCurrencyId != null;
        }

        [NonSerialized]
        private IMutableAmount _inclusiveAmount;

        public IMutableAmount InclusiveAmount
        {
            get
            {
                // Rebuilt on every read, so it tracks the current lines. A value written through
                // the returned object changes only that object: with an exclusive total of 100 and
                // tax of 15 the read gives 115, and after setting 120 on it the next read still
                // gives 115.
                this.InitializeInclusiveAmount();
                return this._inclusiveAmount;
            }
        }

        public decimal InclusiveAmountForeign
        {
            // Recomputed on each read as the foreign exclusive total, with null as zero, plus the
            // foreign effective tax. For example, foreign line amounts 40 and 60 with foreign tax
            // 10 give 110.
            get => ((IBaseTransferEventBase)this).AmountForeign.GetValueOrDefault() + this.EffectiveTaxAmountForeign;
        }

        private void InitializeInclusiveAmount()
        {
            // Evaluated immediately as the exclusive total plus the local effective tax. The
            // result is captured in a local variable that the MutableAmount delegates read and
            // write.
            decimal inclusiveAmount = ((IBaseTransferEventBase)this).Amount.Value + ((IVoucher)this).EffectiveTaxAmount.ValueInLocalCurrency;
            this._inclusiveAmount = new MutableAmount(
                () => inclusiveAmount,
                v => inclusiveAmount = v);
        }

        public System.DateTime DiscountDate
        {
            // Derived on each read from the cached term value object and DateOccurred, so it
            // follows date changes but not a Term replaced after the value object was built.
            get => this.CreditTermsInternal.GetDiscountDate(this.DateOccurred);
        }

        /// <summary>
        /// Built lazily from Term by CreditTermsInternal and written back into Term by the save
        /// preparation methods; it is serialized with the quote.
        /// </summary>
        private TermVO _termVO;

        [NonSerialized]
        private IAmount _discountAmount;

        IAmount IVoucher.DiscountAmount
        {
            get 
            {
                // Created once per instance. Its delegate reads InclusiveAmount, which recomputes
                // from the current lines, whenever it runs.
                if (this._discountAmount == null)
                {
                    this.InitializeDiscountAmount();
                }
                return this._discountAmount;
            }
        }

        private void InitializeDiscountAmount()
        {
            this._discountAmount = new Amount(
                () => this.CreditTermsInternal.GetDiscountAmount(this.InclusiveAmount.ValueInLocalCurrency));
        }

        public System.DateTime DueDate
        {
            // Like DiscountDate, computed on each read from the cached term value object and
            // DateOccurred.
            get => this.CreditTermsInternal.GetDueDate(this.DateOccurred);
        }

        private TermVO CreditTermsInternal
        {
            get
            {
                // Built on first use from Term, which may lazy-load it, then reused; the setter
                // lets Copy install a cloned value object.
                return this._termVO ?? (this._termVO = this.Term.CreateValueObject());
            }
            set
            {
                this._termVO = value;
            }
        }

        public ITerm CreditTerms
        {
            // Exposes the cached value object itself rather than a copy.
            get => this.CreditTermsInternal;
        }

        [NonSerialized]
        private IAmount _amount;

        IAmount IBaseTransferEventBase.Amount
        {
            get 
            {
                // Created once per instance; the delegate inside sums the current financial lines
                // when it runs.
                if (this._amount == null)
                {
                    this.InitializeAmount();
                }
                return this._amount;
            }
        }

        decimal? IBaseTransferEventBase.AmountForeign
        {
            // Summed on every read over financial lines only. A line with a null foreign amount
            // counts as zero and no lines give 0, so this never returns null; for example, foreign
            // amounts 50, null and 25 give 75.
            get => GetExclusiveAmountForeignTotal(this.Lines.OfType<ISaleQuoteFinancialLine>());
        }

        private void InitializeAmount()
        {
            // Only lines implementing ISaleQuoteFinancialLine contribute; other kinds of line in
            // Lines are skipped.
            this._amount = new Amount(() => GetExclusiveAmountTotal(this.Lines.OfType<ISaleQuoteFinancialLine>()));
        }
        
        public DocumentAction DocumentActionIntended
        {
            get
            {
                // A stored value is cast to the enum without range checks.
                if (this.DeliveryIntention.HasValue)
                {
                    return (DocumentAction)this.DeliveryIntention.Value;
                }
                return DocumentAction.Create;
            }
            // Convert.ToInt16 takes the enum's underlying value, and a value outside the Int16
            // range throws OverflowException. The short then widens into the nullable int
            // property.
            set =>
                this.DeliveryIntention = Convert.ToInt16(value);
        }
        
        public DocumentAction DocumentActionPerformed
        {
            // Plain cast of the stored int, with no validation.
            get => (DocumentAction)this.DeliveryAction;
        }

        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            // The helper receives the action just performed, the current intention and the current
            // performed action. It returns the next intention and the next performed action as a
            // pair.
            var nextStates = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, this.DocumentActionIntended, (DocumentAction)this.DeliveryAction);
            // The intention is written before the performed action, and each write raises its own
            // change events.
            this.DeliveryIntention = (int)nextStates.Item1;
            this.DeliveryAction = (int)nextStates.Item2;
        }

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        IAmount IVoucher.EffectiveTaxAmount
        {
            get
            {
                if (this._effectiveTaxAmount == null)
                {
                    this.InitializeEffectiveTaxAmount();
                }
                return this._effectiveTaxAmount;
            }
        }

        /// <summary>
        /// Recomputed on each read over ITaxableLine lines, a different filter from the
        /// financial-line totals; lines with no tax transaction add nothing.
        /// </summary>
        public decimal EffectiveTaxAmountForeign => GetEffectiveTaxAmountForeignTotal(this.Lines.OfType<ITaxableLine>());

        private void InitializeEffectiveTaxAmount()
        {
            this._effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(this.Lines.OfType<ITaxableLine>()));
        }

        int? ISaleQuote.ActivitySlipTransactionId
        {
            get => this.ActivitySlipTransactionId;
            set => this.ActivitySlipTransactionId = value;
        }

        private static decimal GetExclusiveAmountTotal(IEnumerable<ISaleQuoteFinancialLine> financeLines)
        {
            // Enumerable.Sum returns 0 when there are no lines.
            return financeLines.Sum(l => ((IAmountsLine)l).Amount.ValueInLocalCurrency);
        }

        private static decimal GetExclusiveAmountForeignTotal(IEnumerable<ISaleQuoteFinancialLine> financeLines)
        {
            // Null foreign amounts count as zero.
            return financeLines.Sum(l => ((IAmountsLine)l).AmountForeign.GetValueOrDefault());
        }

        protected static decimal GetEffectiveTaxAmountTotal(IEnumerable<ITaxableLine> financeLines)
        {
            // Lines without a tax transaction are filtered out before summing, so they add no tax
            // and cause no null dereference.
            return financeLines
                .Where(l => l.TaxTransaction != null)
                .Sum(l => l.TaxTransaction.EffectiveTaxAmount.ValueInLocalCurrency);
        }

        protected static decimal GetEffectiveTaxAmountForeignTotal(IEnumerable<ITaxableLine> financeLines)
        {
            return financeLines
                .Where(l => l.TaxTransaction != null)
                .Sum(l => l.TaxTransaction.EffectiveTaxAmountForeign);
        }

        public override void PrepareForInsert()
        {
            // The base preparation runs first, then each step below in order; the totals are
            // cached last, after the lines are prepared.
            base.PrepareForInsert();

            // Stamps each financial line's tax transaction with the quote's DateOccurred. Cast
            // throws InvalidCastException for a transaction that does not implement
            // ISAPITaxTransaction.
            this.Lines.OfType<ISaleQuoteFinancialLine>().Where(l => l.TaxTransaction != null)
                .Select(l => l.TaxTransaction)
                .Cast<ISAPITaxTransaction>()
                .ForEach(t => t.Date = this.DateOccurred);
            
            this._lineCollectionFacet.PrepareForInsert();
            // Copies the cached credit-term value object into the Term entity, so the saved term
            // matches CreditTerms.
            Term.ConvertValueObjectToDataEntity(Term, this.CreditTermsInternal);
            // Property rows are created from the dictionary only if it was ever opened; otherwise
            // the existing rows are left as they are.
            if (_propertiesEtd != null)
                SaleQuoteProperty.AddRange(_propertiesEtd.Select(p => Huxley.BusinessLayer.Entities.SaleQuoteProperty.CreateSaleQuoteProperty(p.Key, p.Value)));

            // A total beyond decimal(19,6) makes the cached-column setter throw
            // HuxleyDataException at this point.
            this.CachedAmount = ((IBaseTransferEventBase)this).Amount.Value;
            this.CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;
            // The foreign caches are refreshed only for a foreign sale and otherwise keep their
            // previous values.
            if (this.IsForeignSale)
            {
                this.CachedAmountForeign = ((IBaseTransferEventBase)this).AmountForeign.GetValueOrDefault();
                this.CachedTaxAmountForeign = this.EffectiveTaxAmountForeign;
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Reading SaleQuoteProperty here may lazy-load the rows before they are appended.
            var properties = this.SaleQuoteProperty;
            // Base entities come first, then the facet's lines given the term, then the property
            // rows.
            return 
                base.GetListForAttach()
                    .Concat(this._lineCollectionFacet.GetListForAttach(this.Term))
                    .Concat(properties);
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            // Unlike PrepareForInsert, the term is written back before the facet prepares its
            // lines, and no tax-transaction dates are stamped.
            Term.ConvertValueObjectToDataEntity(Term, this.CreditTermsInternal);
            this._lineCollectionFacet.PrepareForUpdate();
            // Rebuilds property rows only when the dictionary exists, recording the deletes and
            // inserts in _updateChangeList.
            PreparePropertiesForUpdate();
            this.CachedAmount = ((IBaseTransferEventBase)this).Amount.Value;
            this.CachedTaxAmount = ((IVoucher)this).EffectiveTaxAmount.Value;
            if (this.IsForeignSale)
            {
                this.CachedAmountForeign = ((IBaseTransferEventBase)this).AmountForeign.GetValueOrDefault();
                this.CachedTaxAmountForeign = this.EffectiveTaxAmountForeign;
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            // Merges the facet's line changes, the property-row changes recorded during
            // preparation and the base changes, in that order.
            return this._lineCollectionFacet.GetChangeListForUpdate().MergeWith(this._updateChangeList).MergeWith(base.GetChangeListForUpdate());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // Queues the current property rows for deletion before the merged list is built.
            PreparePropertiesForDelete();
            return this._lineCollectionFacet.GetChangeListForDelete().MergeWith(this._updateChangeList).MergeWith(base.GetChangeListForDelete());
        }

        #region PropertyPersistence

        /// <summary>
        /// Keys each row by its Name. Under dictionary indexer semantics, a later row with a
        /// repeated name replaces the earlier one.
        /// </summary>
        private void LazyLoadProperties()
        {
            foreach (var item in SaleQuoteProperty)
            {
                _propertiesEtd[item.Name] = (PropertyObject)item;
            }
        }

        private void PreparePropertiesForUpdate()
        {
            if (_propertiesEtd != null)
            {
                // Existing rows are queued for deletion before Clear empties the set; otherwise
                // they would be lost from the change list. For example, with three stored rows and
                // two dictionary entries, three deletes and two inserts are recorded.
                PreparePropertiesForDelete();

                SaleQuoteProperty.Clear();
                // New rows are built from every dictionary entry and added to the set, then the
                // whole set is queued for insertion.
                SaleQuoteProperty.AddRange(_propertiesEtd.Select(p => Huxley.BusinessLayer.Entities.SaleQuoteProperty.CreateSaleQuoteProperty(p.Key, p.Value)));
                _updateChangeList.InsertList.AddRange(SaleQuoteProperty);
            }
        }

        private void PreparePropertiesForDelete()
        {
            _updateChangeList.DeleteList.AddRange(SaleQuoteProperty);
        }

        /// <summary>
        /// One change list per quote, shared by the update and delete paths; the methods shown only
        /// ever add to it.
        /// </summary>
        private readonly ChangeList<IPersistable> _updateChangeList = new ChangeList<IPersistable>();

        #endregion

        #region ILineCollection
        /// <summary>
        /// Both properties go through the explicit ILineCollection implementation to the facet's
        /// Lines, so every line view here shares one collection.
        /// </summary>
        public EntityTrackingCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase> TrackingLines => (this as ILineCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>).Lines;
        public IList<ISaleQuoteLineBase> Lines => (this as ILineCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>).Lines;

        /// <summary>
        /// Created in OnCreated, replaced in Copy and rebound after deserialization. It supplies
        /// the tracked line list and the line-side insert, update, attach and delete steps.
        /// </summary>
        private LineCollectionFacet<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase> _lineCollectionFacet;

        EntityTrackingCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase> ILineCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>.Lines => this._lineCollectionFacet.Lines;

        IEntityTrackingCollection ILineCollection.Lines => (this as ILineCollection<ISaleQuoteLineBase, ISAPISaleQuoteLineBase, SaleQuoteLineBase>).Lines;

        #endregion

        #region ISAPISaleQuote

        DocumentAction IShipping.DocumentActionIntended
        {
            get => this.DocumentActionIntended;
            set => this.DocumentActionIntended = value;
        }
        
        /// <summary>
        /// Forwards to the IBaseTransferEventBase implementation, so both interfaces share one
        /// lazily built Amount.
        /// </summary>
        IAmount ITransferEvent.Amount => ((IBaseTransferEventBase)this).Amount;
        
        decimal? ITransferEvent.AmountForeign => ((IBaseTransferEventBase)this).AmountForeign;

        public Guid? LifecycleUID { get; set; }

        public bool UseSuppliedUid { get; set; }
        
        #endregion

        #region IGeneric

        public static SaleQuote CreateFromDynamic(dynamic saleQuoteDynamic, ICollection<SaleQuoteLineBase> quoteLineBases, Term term)
        {
            // Starts from the parameterless constructor, so OnCreated still runs and makes a fresh
            // UID, LastModified, Term and line facet before the loaded values are written.
            var quote = new SaleQuote();
            // Fields are assigned directly, which skips range checks, events and change detection.
            // Each dynamic member is converted at run time, so a missing member or an incompatible
            // type throws here.
            quote._ActivitySlipTransactionId = saleQuoteDynamic.ActivitySlipTransactionId;
            quote._CachedAmount = saleQuoteDynamic.CachedAmount;
            quote._CachedAmountForeign = saleQuoteDynamic.CachedAmountForeign;
            quote._CachedTaxAmount = saleQuoteDynamic.CachedTaxAmount;
            quote._CachedTaxAmountForeign = saleQuoteDynamic.CachedTaxAmountForeign;
            quote._CardId = saleQuoteDynamic.CardId;
            quote._CategoryId = saleQuoteDynamic.CategoryId;
            quote._ChangeCtr = saleQuoteDynamic.ChangeCtr;
            quote._Comment = saleQuoteDynamic.Comment;
            quote._ForeignCurrencyId = saleQuoteDynamic.ForeignCurrencyId;
            quote._ForeignCurrencyCode = saleQuoteDynamic.ForeignCurrencyCode;
            quote._CurrencyExchangeRate = saleQuoteDynamic.CurrencyExchangeRate;
            quote._DateOccurred = saleQuoteDynamic.DateOccurred;
            quote._DeliveryAction = saleQuoteDynamic.DeliveryAction;
            quote._DeliveryIntention = saleQuoteDynamic.DeliveryIntention;
            quote._Description = saleQuoteDynamic.Description;
            quote._Memo = saleQuoteDynamic.Memo;
            quote._PromisedDate = saleQuoteDynamic.PromisedDate;
            quote._RecordID = saleQuoteDynamic.RecordID;
            quote._ReferenceForCard = saleQuoteDynamic.ReferenceForCard;
            quote._ReferralSourceId = saleQuoteDynamic.ReferralSourceId;
            quote._SalesPersonId = saleQuoteDynamic.SalesPersonId;
            quote._ShippingMethodId = saleQuoteDynamic.ShippingMethodId;
            quote._SourceTemplateId = saleQuoteDynamic.SourceTemplateId;
            quote._Status = saleQuoteDynamic.Status;
            // PreviousStatus and DeclinedReason go through their setters instead, so they raise
            // change events. The rescan request does nothing because no services are set.
            quote.PreviousStatus = saleQuoteDynamic.PreviousStatus;
            quote.DeclinedReason = saleQuoteDynamic.DeclinedReason;
            quote._TermsId = saleQuoteDynamic.TermsId;
            quote._Address = saleQuoteDynamic.Address;
            // Overwrites the UID and LastModified that OnCreated generated.
            quote._UID = saleQuoteDynamic.UID;
            quote._LastModified = saleQuoteDynamic.LastModified;

            // A non-empty collection is used as given, without being wired to this quote. An empty
            // one is replaced by a NotifyingHashSet built with no arguments, which also discards
            // the wired set from the constructor. A null collection throws at Count.
            if (quoteLineBases.Count > 0)
            {
                quote._SaleQuoteLine = quoteLineBases;
            }
            else
            {
                quote._SaleQuoteLine = new NotifyingHashSet<SaleQuoteLineBase>();
            }
            // Assigned to the field, skipping the Term setter. The loaded term's SaleQuote
            // collection is not updated, the term OnCreated made still lists this quote, and
            // TermsId keeps the loaded value.
            quote._Term = term;
            return quote;
        }

        #endregion

        #region IQuote

        SaleQuoteStatus ISaleQuoteVoucher.Status
        {
            // Casts without range checks in both directions; the setter goes through Status, so an
            // unchanged value raises no events.
            get => (SaleQuoteStatus) this.Status;
            set => this.Status = (int)value;
        }

        #endregion
    }
}
