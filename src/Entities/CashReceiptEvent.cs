/*
 * Models a cash receipt business event whose persisted columns, payment details and refund link
 * are kept in step with change tracking, and whose lines live in a notifying set that is wrapped
 * by a LineCollectionFacet. Every view of the lines goes through that facet, and the amount, tax
 * and bank-deposit values are derived from those lines. Payment data exists twice: as the mapped
 * PaymentDetails entity and as the PaymentBankingDetails value object. OnLoaded fills the value
 * object from the entity, and PrepareForInsert and PrepareForUpdate write it back. The
 * GetChangeList methods then decide which PaymentDetails and line rows to insert or delete,
 * merging their own lists with the facet's and the base class's. The facet is built in the
 * constructor, rebuilt by Copy and CreateFromDynamic, and re-wired after deserialization, so Lines
 * is usable on every creation path.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    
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
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Utilities;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.Context;

    [Serializable()]
    public class CashReceiptEvent :
        BaseTransferEvent,
        ISAPICashReceiptEvent,
        ISAPIBusinessEventHasEventProperties,
        ISAPIBusinessEventHasPaymentDetails,
        IMultiCurrencyEnabled,
        ILineCollection<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase>
    {
        #region Fields

        /// <summary>
        /// Foreign key of the PaymentDetails navigation. The PaymentDetails setter overwrites it
        /// with the new entity's RealId, or with null when the navigation is cleared.
        /// </summary>
        private int? _PaymentDetailsId;

        private bool? _IsDeposited;

        private bool? _ReceiptPrinted;

        private int? _DeliveryIntention;

        private int? _DeliveryAction;

        private int? _LinkedRefundId;

        private int? _TransactionSource;

        private PaymentDetails _PaymentDetails;

        private BusinessEvent _Refund;

        private ICollection<CashReceiptEventLineBase> _BusinessEventLine;

        /// <summary>
        /// Public mutable static, holding the same number the default constructor writes into
        /// _Type.
        /// </summary>
        [NonSerialized]
        public static int CashReceiptEvent_TypeId = 5;

        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        /// <summary>
        /// Cached foreign tax total. It stays stale until InitializeEffectiveTaxAmountForeign runs
        /// again, which happens in OnDeserialized and in UpdateCachedAmounts when a foreign
        /// currency is set.
        /// </summary>
        private decimal? _effectiveTaxAmountForeign;

        /// <summary>
        /// Facet that exposes BusinessEventLine as a tracking collection and supplies the line
        /// parts of insert, update, delete and attach handling.
        /// </summary>
        private LineCollectionFacet<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase> _lineCollectionFacet;

        [NonSerialized]
        private IMutableAmount _paidToDateAmount;

        /// <summary>
        /// Unmapped payment value object. It is the source that PrepareForInsert and
        /// PrepareForUpdate copy into the PaymentDetails entity, and OnLoaded rebuilds it from that
        /// entity.
        /// </summary>
        private IPaymentDetails _paymentDetailsVo;
        #endregion

        #region Extensibility Method Definitions

        private void OnCreated()
        {
            // Note: LineCollectionFacet should be created after Lines are populated.
            CreateLineCollectionFacet();
        }
        #endregion


        #region Constructors

        public CashReceiptEvent() : base()
        {
            _PaymentDetails = null;

            _Refund = null;

            // The set calls attach_BusinessEventLine and detach_BusinessEventLine as lines are
            // added or removed, which keeps each line's BusinessEvent back-reference pointing at
            // this event.
            _BusinessEventLine = new NotifyingHashSet<CashReceiptEventLineBase>(this, attach_BusinessEventLine, detach_BusinessEventLine);

            this._Type = 5;
            // Runs last because the facet it creates reads BusinessEventLine, which must already
            // exist.
            OnCreated();
        }

        public CashReceiptEvent(
            Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader,
            ILoadInvoker loadInvoker) : this()
        {
            // With an EF Core lazy loader present, the navigation getters below load their data on
            // first access. The default constructor leaves both fields unset, so in that case the
            // getters just return the fields.
            _LazyLoader  = lazyLoader;
            _LoadInvoker = loadInvoker;
        }
        #endregion

        #region Public Properties

        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("PaymentDetailsId")]
        public int? PaymentDetailsId
        {
            get
            {
                return this._PaymentDetailsId;
            }
            set 
            { 
                // Change events and ForceDetectChanges fire only when the value really differs, so
                // assigning the same value marks nothing dirty. The other scalar properties below
                // follow the same pattern.
                if (_PaymentDetailsId != value)
                {
                    SendPropertyChanging();
                    _PaymentDetailsId = value;
                    SendPropertyChanged("PaymentDetailsId");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("IsDeposited")]
        public bool? IsDeposited
        {
            get
            {
                return this._IsDeposited;
            }
            set 
            { 
                if (_IsDeposited != value)
                {
                    SendPropertyChanging();
                    _IsDeposited = value;
                    SendPropertyChanged("IsDeposited");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("ReceiptPrinted")]
        public bool? ReceiptPrinted
        {
            get
            {
                return this._ReceiptPrinted;
            }
            set 
            { 
                if (_ReceiptPrinted != value)
                {
                    SendPropertyChanging();
                    _ReceiptPrinted = value;
                    SendPropertyChanged("ReceiptPrinted");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("DeliveryIntention")]
        public int? DeliveryIntention
        {
            get
            {
                return this._DeliveryIntention;
            }
            set 
            { 
                if (_DeliveryIntention != value)
                {
                    SendPropertyChanging();
                    _DeliveryIntention = value;
                    SendPropertyChanged("DeliveryIntention");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("DeliveryAction")]
        public int? DeliveryAction
        {
            get
            {
                return this._DeliveryAction;
            }
            set 
            { 
                if (_DeliveryAction != value)
                {
                    SendPropertyChanging();
                    _DeliveryAction = value;
                    SendPropertyChanged("DeliveryAction");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("LinkedRefundId")]
        public int? LinkedRefundId
        {
            get
            {
                return this._LinkedRefundId;
            }
            set 
            { 
                if (_LinkedRefundId != value)
                {
                    SendPropertyChanging();
                    _LinkedRefundId = value;
                    SendPropertyChanged("LinkedRefundId");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        [System.ComponentModel.DataAnnotations.Schema.Column("TransactionSource")]
        public int? TransactionSource
        {
            get
            {
                return this._TransactionSource;
            }
            set 
            { 
                if (_TransactionSource != value)
                {
                    SendPropertyChanging();
                    _TransactionSource = value;
                    SendPropertyChanged("TransactionSource");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        public PaymentDetails PaymentDetails
        {
            get
            {
                // Loads the navigation before returning it, so reading PaymentDetails anywhere in
                // this class, including GetChangeListForDelete and OnLoaded, can query the store.
                _LazyLoader?.Load(this, "PaymentDetails");
                _LoadInvoker?.Invoke(_PaymentDetails);

                return _PaymentDetails;
            }
            set
            {
                // Keeps both sides of the relationship consistent. The old details drop this event
                // from their BusinessEvent collection, the new details add it, and the foreign key
                // follows the new value.
                if (_PaymentDetails != value)
                {
                    var previousValue = _PaymentDetails;
                    SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The field is cleared before the old details' collection is changed, so
                        // this event no longer points at those details while they remove it.
                        _PaymentDetails = null;
                        previousValue.BusinessEvent.Remove(this);
                    }

                    _PaymentDetails = value;
                    if (value != null)
                    {
                        value.BusinessEvent.Add(this);

                        // The key comes from RealId. Because of that, details that are not yet
                        // saved give whatever RealId reports for an unsaved entity.
                        _PaymentDetailsId = ((IEntityServices) value).RealId;
                    }
                    else
                    {

                        _PaymentDetailsId = default(int?);
                    }
                    SendPropertyChanged("PaymentDetails");
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        public BusinessEvent Refund
        {
            get
            {
                _LazyLoader?.Load(this, "Refund");
                _LoadInvoker?.Invoke(_Refund);

                return _Refund;
            }
            set
            {

                // Unlike PaymentDetails, no collection on the refund side is updated. Only
                // _LinkedRefundId is kept in sync, and it is written after PropertyChanged has
                // already been raised.
                if (this._Refund != value)
                {
                    SendPropertyChanging();
                    _Refund = value;
                    SendPropertyChanged("Refund");
                    if (value != null)
                    {
                        _LinkedRefundId = ((IEntityServices) value).RealId;
                    }
                    else
                    {

                        _LinkedRefundId = default(int?);
                    }
                    this.ForceDetectChanges();
                }
            }
        }
        
        [Mapped]
        public ICollection<CashReceiptEventLineBase> BusinessEventLine
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEventLine");
                // ReSharper disable once RedundantBaseQualifier
                _LoadInvoker?.Invoke<CashReceiptEventLineBase>(_BusinessEventLine);

                return _BusinessEventLine;
            }
            set
            {
                // Replacing the collection takes effect in the facet because the facet reads lines
                // through a delegate. Only a NotifyingHashSet gets entity services injected; any
                // other collection is stored as given.
                _BusinessEventLine = value;
                if (value is NotifyingHashSet<CashReceiptEventLineBase>)
                {
                    ((NotifyingHashSet<CashReceiptEventLineBase>) value).InjectEntityServices(this);
                }
                ForceDetectChanges();
            }
        }

        // NotifyingCollection CollectionChanged injections
        private void attach_BusinessEventLine(CashReceiptEventLineBase entity)
        {
            // The two callbacks set the line's BusinessEvent directly to this event or to null.
            // That change of BusinessEvent on the line raises no changing or changed events of its
            // own.
            SendPropertyChanging();
            // ReSharper disable once PossibleNullReferenceException - entity.BusinessEvent Changing/Changed events not triggered
            entity.BusinessEvent = this;
        }

        private void detach_BusinessEventLine(CashReceiptEventLineBase entity)
        {
            SendPropertyChanging();
            // ReSharper disable once PossibleNullReferenceException - entity.BusinessEvent Changing/Changed events not triggered
            entity.BusinessEvent = null;
        }
        #endregion

        #region Methods

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Note: After deserialization, LineCollectionFacet functions must be injected.
            _lineCollectionFacet.InjectFuncDelegates(
                () => this.BusinessEventLine,
                () => DirtyPropertyNames);

            // The cached wrappers are non-serialized and come back null, so they are rebuilt here
            // from the restored lines.
            InitializeEffectiveTaxAmount();
            InitializeEffectiveTaxAmountForeign();
            InitializePaidToDateAmount();
        }

        protected CashReceiptEvent(CashReceiptEvent other)
            : this()
        {
            // The default constructor has already built a facet over an empty line set. Copy
            // replaces it with one that copies the other event's lines.
            Copy(other);
        }

        /// <summary>
        /// <para>Old-school EntityTrackingCollection for the collection of Lines</para>
        /// <para>To avoid confusion with EF trackers and caching behaviours, we try to use this naming convention.</para>
        /// <para>Whenever you see a "XyzTrackingCollection" always check "Xyz.Lines" instead.</para>
        /// <para>No Lines? No entity. No item No.</para>
        /// <para>They don't exist without their parent entities!</para>
        /// </summary>
        public EntityTrackingCollection<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase> TrackingLines
        {
            // TrackingLines and the three Lines properties below all return the same facet
            // collection, under different static types.
            get { return _lineCollectionFacet.Lines; }
        }

        EntityTrackingCollection<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase> ILineCollection<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase>.Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return ((ILineCollection<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase>)this).Lines; }
        }

        public IList<ICashReceiptEventLineBase> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        [MapPropertyFrom("DeliveryIntention")]
        public DocumentAction DocumentActionIntended
        {
            get
            {
                // A null column reads as DocumentAction.Save. Otherwise the stored integer is cast
                // straight to the enum, without checking that the value is defined.
                return DeliveryIntention == null ? DocumentAction.Save : (DocumentAction) DeliveryIntention.Value;
            }
            set
            {
                // Converts to a 16-bit integer before storing, so an enum value outside the short
                // range makes Convert throw OverflowException.
                DeliveryIntention = Convert.ToInt16(value);
            }
        }

        DocumentAction ICashReceiptEvent.DocumentActionPerformed
        {
            get
            {
                // Read-only through the interface. The action column is written only directly or
                // through CreateFromDynamic, which defaults it to 0.
                return DeliveryAction == null ? DocumentAction.Save : (DocumentAction) DeliveryAction.Value;
            }
        }

        public IPaymentDetails PaymentBankingDetails
        {
            get
            {
                return _paymentDetailsVo;
            }
            set
            {
                _paymentDetailsVo = value;
            }
        }

        public ISAPICashReceiptEvent Clone()
        {
            // A deep copy through the protected copy constructor, covering base state, lines,
            // payment details and banking details.
            return new CashReceiptEvent(this);
        }

        IAmount ICashReceiptEvent.EffectiveTaxAmount
        {
            get
            {
                // Built once and then reused. It reflects the lines as they were when it was
                // built, until UpdateCachedAmounts or deserialization rebuilds it.
                if (_effectiveTaxAmount == null)
                {
                    InitializeEffectiveTaxAmount();
                }
                return _effectiveTaxAmount;
            }
        }

        public decimal EffectiveTaxAmountForeign
        {
            get
            {
                // If computing the total throws here, the exception reaches the caller, unlike the
                // local tax total, which swallows errors.
                if (!_effectiveTaxAmountForeign.HasValue)
                {
                    InitializeEffectiveTaxAmountForeign();
                }
                // ReSharper disable once PossibleInvalidOperationException
                return _effectiveTaxAmountForeign.Value;
            }
        }

        private void InitializeEffectiveTaxAmount()
        {
            var effectiveTaxAmount = default(decimal);

            try
            {
                // Sums tax only over lines that implement ITaxableLine, so an event with no
                // taxable lines gives the total computed over an empty sequence.
                effectiveTaxAmount = GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>());
            }
            catch
            {
                // Ignore
                // Type errors should be addressed in TaxTransaction Business Rules
            }

            // The wrapper reads and writes the captured local variable. A value written through it
            // changes only this snapshot and does not reach the lines; it is lost the next time
            // the wrapper is rebuilt.
            _effectiveTaxAmount = new MutableAmount(() => effectiveTaxAmount, v => effectiveTaxAmount = v);
        }

        private void InitializeEffectiveTaxAmountForeign()
        {
            _effectiveTaxAmountForeign = GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());
        }

        IMutableAmount ICashReceiptEvent.PaidToDate
        {
            get
            {
                if (_paidToDateAmount == null)
                {
                    InitializePaidToDateAmount();
                }
                return _paidToDateAmount;
            }
        }

        private void InitializePaidToDateAmount()
        {
            // Unlike the tax wrapper, reads and writes go straight through to AllocatedAmount, so
            // setting PaidToDate changes the allocated amount on the event.
            _paidToDateAmount = new MutableAmount(() => AllocatedAmount, v => AllocatedAmount = v);
        }

        IMutableAmount ISAPICashReceiptEvent.PaidToDate
        {
            get
            {
                return ((ICashReceiptEvent) this).PaidToDate;
            }
        }

        int? ISAPICashReceiptEvent.ReversedCashReceiptEventId
        {
            get
            {
                // Maps the interface's reversed-receipt id onto the base ReversalBusinessEventId
                // in both directions.
                return ReversalBusinessEventId;
            }
            set
            {
                ReversalBusinessEventId = value;
            }
        }
        int? ICashReceiptEvent.ReversedCashReceiptEventId
        {
            get
            {
                return ((ISAPICashReceiptEvent) this).ReversedCashReceiptEventId;
            }
        }

        /// <summary>
        /// Business Rule helper property
        /// </summary>
        public bool IsBankDeposit
        {
            // False for an event with no lines. True as soon as any one line is an
            // ICashReceiptEventBankDepositLine.
            get { return Lines.Any(x => x is ICashReceiptEventBankDepositLine); }
        }

        /// <summary>
        /// The URI requestor can specify of the source of the sales information. 
        /// By default the source is assumed to be from API consumers, unless specified otherwise explicitly in the URI.
        /// </summary>
        /// <see cref="TransactionSourceOption">See enum type for the list of all possible sources</see>
        public TransactionSourceOption? CashReceiptEventSource
        {
            get
            {
                // A null column reads as TransactionSourceOption.Unknown, not as null. The getter
                // therefore never returns null, even though the type allows it.
                return TransactionSource == null ? TransactionSourceOption.Unknown : (TransactionSourceOption?)Enum.ToObject(typeof(TransactionSourceOption), TransactionSource);
            }

            set
            {
                // Setting null clears the column. Any other value is stored as its underlying
                // integer.
                TransactionSource = value == null ? (int?)null : (int)value;
            }
        }

        public override IEnumerable<IPersistable> GetListForAttach()
        {
            // Order is important: 1) base.GetListForAttach() (should be me), then 2) LineCollectionFacet.GetListForAttach() (should be my children)
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            var listToInsert = new List<IPersistable>();

            // Deletes this event itself and, if one exists, its PaymentDetails row. Reading
            // PaymentDetails may lazy-load it first.
            var listToDelete = new List<IPersistable>
            {
                this
            };

            if (PaymentDetails != null)
            {
                listToDelete.Add(PaymentDetails);
            }

            // The facet's line deletions come first in the merge, followed by the base class's
            // changes and then this event and its payment details.
            return
                _lineCollectionFacet
                    .GetChangeListForDelete()
                    .MergeWith(base.GetChangeListForDelete())
                    .MergeWith(new ChangeList<IPersistable>(listToInsert, listToDelete));
        }

        public override void PrepareForUpdate()
        {
            // Base and line preparation run before the cached totals are refreshed, so the totals
            // are computed from the prepared lines.
            base.PrepareForUpdate();

            _lineCollectionFacet.PrepareForUpdate();

            UpdateCachedAmounts();

            // Banking details are written to the entity only when a payment method id greater than
            // 0 is set. Otherwise PaymentDetails is left as it is, and GetChangeListForUpdate
            // decides whether to delete it.
            if (PaymentBankingDetails != null && PaymentBankingDetails.PaymentMethodId > 0)
            {
                if (PaymentDetailsId.HasValue && PaymentDetailsId.Value > 0)
                {
                    // An existing key means the loaded PaymentDetails entity is updated in place.
                    // If PaymentDetailsId is set but the navigation does not load,
                    // SetUpPaymentDetails receives null and throws NullReferenceException.
                    SetUpPaymentDetails(PaymentDetails, PaymentBankingDetails);
                }
                else
                {
                    var newPaymentDetails = new PaymentDetails();
                    SetUpPaymentDetails(newPaymentDetails, PaymentBankingDetails);
                    // Assigning through the setter links the new entity back to this event and
                    // sets PaymentDetailsId from it.
                    PaymentDetails = newPaymentDetails;
                }
            }
        }

        private void UpdateCachedAmounts()
        {
            // CachedAmount is the exclusive amount summed over finance lines; see GetAmount.
            CachedAmount = this.GetAmount();
            // The tax cache is taken from EffectiveTaxAmount, which is rebuilt here from the
            // current lines before it is read.
            InitializeEffectiveTaxAmount();
            CachedTaxAmount = ((ICashReceiptEvent)this).EffectiveTaxAmount.ValueInLocalCurrency;
            
            // Without a foreign currency the foreign caches are not touched, so they keep whatever
            // values they already had.
            if (ForeignCurrencyId.HasValue == false)
            {
                return;
            }
            CachedAmountForeign = this.GetAmountForeign();
            InitializeEffectiveTaxAmountForeign();
            CachedTaxAmountForeign = this.EffectiveTaxAmountForeign;
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            var listToInsert = new List<IPersistable>();

            var listToDelete = new List<IPersistable>();

            if (PaymentDetails != null)
            {
                // When banking details are absent or their payment method id counts as new, the
                // stored details are deleted. Clearing the navigation through the setter also
                // nulls PaymentDetailsId.
                if (PaymentBankingDetails == null || PaymentBankingDetails.PaymentMethodId.IsNew())
                {
                    // Either we chose None, or there were no details originally
                    listToDelete.Add(PaymentDetails);
                    PaymentDetails = null;
                }
                else if (PaymentDetails.RecordID < 1)
                {
                    // Either we added a complete set of new details
                    listToInsert.Add(PaymentDetails);
                }
            }

            IChangeList<IPersistable> paymentChanges = new ChangeList<IPersistable>(listToInsert, listToDelete);
            IChangeList<IPersistable> lineOwnershipChanges = paymentChanges.MergeWith(_lineCollectionFacet.GetChangeListForUpdate());
            // The merged payment and line changes are copied into a fresh ChangeList before the
            // base class's update changes are merged in.
            IChangeList<IPersistable> resultChanges = new ChangeList<IPersistable>(lineOwnershipChanges.ItemsToInsert, lineOwnershipChanges.ItemsToDelete);

            return resultChanges.MergeWith(base.GetChangeListForUpdate());
        }

        protected void Copy(CashReceiptEvent other)
        {
            base.Copy(other);

            // Card and account ids are copied explicitly, alongside the base copy.
            CardId = other.CardId;
            AccountId = other.AccountId;

            // Builds the new facet from the other event's facet but binds it to this event's own
            // line set and dirty-property list.
            _lineCollectionFacet = new LineCollectionFacet<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase>(
                other._lineCollectionFacet,
                this,
                () => this.BusinessEventLine,
                () => DirtyPropertyNames);

            if (other.PaymentDetails != null)
            {
                // The clone goes through the PaymentDetails setter, so it joins the clone's
                // BusinessEvent collection and sets PaymentDetailsId from the clone's RealId.
                this.PaymentDetails = other.PaymentDetails.Clone();
            }
            if (other.PaymentBankingDetails != null)
            {
                // The other event's banking details must be a PaymentDetailsVO, or this cast
                // throws InvalidCastException.
                this.PaymentBankingDetails = ((PaymentDetailsVO)other.PaymentBankingDetails).Clone();
            }
        }

        public override void OnLoaded()
        {
            base.OnLoaded();
            // The value object is rebuilt only when details exist. With no PaymentDetails,
            // whatever PaymentBankingDetails already held stays in place.
            if (PaymentDetails != null)
            {
                var paymentVo = new PaymentDetailsVO();
                SetUpPaymentDetailsVo(paymentVo, PaymentDetails);
                PaymentBankingDetails = paymentVo;
            }
        }

        private void CreateLineCollectionFacet()
        {
            _lineCollectionFacet = new LineCollectionFacet<ICashReceiptEventLineBase, ISAPICashReceiptEventLineBase, CashReceiptEventLineBase>(
                this,
                () => this.BusinessEventLine,
                () => DirtyPropertyNames);
        }

        protected override void OnDateOccurredChanging()
        {
            base.OnDateOccurredChanging();
            // Any change to the occurrence date clears the period-13 flag, so that flag has to be
            // set again after the date has been changed.
            DateOccurredIs13Period = false;
        }

        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            _lineCollectionFacet.PrepareForInsert();
            UpdateCachedAmounts();

            // Insert uses IsNew() on the payment method id as its test, whereas PrepareForUpdate
            // tests for an id greater than 0. Any existing PaymentDetails is replaced by a new
            // entity here.
            if (PaymentBankingDetails != null && PaymentBankingDetails.PaymentMethodId.IsNew() == false)
            {
                var newPaymentDetails = new PaymentDetails();
                SetUpPaymentDetails(newPaymentDetails, PaymentBankingDetails);
                PaymentDetails = newPaymentDetails;
            }
        }

        private void SetUpPaymentDetails(PaymentDetails paymentDetails, IPaymentDetails paymentDetailsVo)
        {
            paymentDetails.Notes = paymentDetailsVo.Notes;
            paymentDetails.PaymentMethodId = paymentDetailsVo.PaymentMethodId;

            // The value object must also implement ICardPaymentDetails and IBankPaymentDetails,
            // otherwise these casts throw InvalidCastException. The same holds in
            // SetUpPaymentDetailsVo.
            var cardPaymentDetailVo = (ICardPaymentDetails)paymentDetailsVo;
            paymentDetails.CardNumber = cardPaymentDetailVo.CardNumber;
            paymentDetails.CardName = cardPaymentDetailVo.CardName;
            paymentDetails.AuthorisationCode = cardPaymentDetailVo.AuthorisationCode;

            var bankDetailsVo = (IBankPaymentDetails)paymentDetailsVo;
            paymentDetails.BankNumber = bankDetailsVo.BankNumber;
            paymentDetails.AccountNumber = bankDetailsVo.AccountNumber;
            paymentDetails.AccountName = bankDetailsVo.AccountName;
            paymentDetails.ChequeNumber = bankDetailsVo.ChequeNumber;
        }


        private void SetUpPaymentDetailsVo(IPaymentDetails paymentDetailsVo, PaymentDetails paymentDetails)
        {
            paymentDetailsVo.PaymentMethodId = paymentDetails.PaymentMethodId;
            paymentDetailsVo.Notes = paymentDetails.Notes;

            var cardPaymentDetailVo = (ICardPaymentDetails)paymentDetailsVo;
            cardPaymentDetailVo.CardNumber = paymentDetails.CardNumber;
            cardPaymentDetailVo.CardName = paymentDetails.CardName;
            cardPaymentDetailVo.AuthorisationCode = paymentDetails.AuthorisationCode;

            var bankDetailsVo = (IBankPaymentDetails)paymentDetailsVo;
            bankDetailsVo.BankNumber = paymentDetails.BankNumber;
            bankDetailsVo.AccountNumber = paymentDetails.AccountNumber;
            bankDetailsVo.AccountName = paymentDetails.AccountName;
            bankDetailsVo.ChequeNumber = paymentDetails.ChequeNumber;
        }


        protected override decimal GetAmount()
        {
            // Only lines that implement IFinanceLine count toward the amount; other line types are
            // ignored.
            return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

        protected override decimal GetAmountForeign()
        {
            return GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());
        }

        public void Reverse()
        {
            // UseCase 666: Applying payments to invoices is dependent on the Debit/Credit Date, DateOccurred13Period flag is to be invalidated.
            DateOccurredIs13Period = false;
            // Every line must be a CashReceiptEventLineBase for this cast. A taxable line also
            // reverses its tax transaction, if it has one.
            foreach (ICashReceiptEventLineBase line in Lines)
            {
                ((CashReceiptEventLineBase)line).Reverse();
                var taxLine = line as ITaxableLine;
                taxLine?.TaxTransaction?.Reverse();
            }
        }

        public static CashReceiptEvent CreateFromDynamic(dynamic cashReceiptEventDynamic, ICollection<CashReceiptEventLineBase> eventLineBases)
        {
            CashReceiptEvent result = new CashReceiptEvent();
            BaseTransferEvent.CreateFromDynamic(result, cashReceiptEventDynamic);

            // The private fields are written directly, so no change events fire and nothing is
            // marked dirty while the event is being built.
            result._IsDeposited = cashReceiptEventDynamic.IsDeposited;
            result._PaymentDetailsId = cashReceiptEventDynamic.PaymentDetailsId;
            result._ReceiptPrinted = cashReceiptEventDynamic.ReceiptPrinted;
            result._RecordID = cashReceiptEventDynamic.RecordID;
            result._LinkedRefundId = cashReceiptEventDynamic.LinkedRefundId;
            result._DeliveryAction = cashReceiptEventDynamic.DeliveryAction ?? 0;
            // If the source gives no intention, the value depends on ReceiptPrinted. A printed
            // receipt gives 0, and an unprinted or unknown one gives 1. So ReceiptPrinted true
            // gives 0, while false or null gives 1.
            result._DeliveryIntention = cashReceiptEventDynamic.DeliveryIntention ?? (result._ReceiptPrinted.GetValueOrDefault() ? 0 : 1); // At the time of V13.0.2 Launch, we have decided that SAP is not to use 'DeliveryAction/Intention' as long as ReceiptPrinted is not NULL

            // An empty line collection is replaced by a NotifyingHashSet built without attach or
            // detach callbacks. A non-empty collection is used exactly as passed in.
            result._BusinessEventLine = eventLineBases.Count == 0 ? new NotifyingHashSet<CashReceiptEventLineBase>() : eventLineBases;
            result._TransactionSource = cashReceiptEventDynamic.TransactionSource;

            // Rebuilds the facet because the line set was replaced after the constructor had
            // created the first facet.
            result.CreateLineCollectionFacet();

            return result;
        }
        #endregion
    }
}
