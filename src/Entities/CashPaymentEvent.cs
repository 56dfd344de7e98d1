/*
 * Models a cash payment business event as a change-tracked entity: mapped scalar properties, a
 * refund link, a set of payment lines and a set of electronic-payment records. Each mapped setter
 * raises changing and changed notifications and forces change detection, so the tracking layer
 * sees every edit. The lines are read through a LineCollectionFacet that holds delegates to
 * BusinessEventLine and DirtyPropertyNames; the facet is built at construction and rebuilt after
 * deserialization, copying and dynamic creation. Before insert or update, base preparation runs
 * first, then the facet's, then the cached local and foreign totals are recomputed from the lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Serializable entity whose NonSerialized amount helpers come back null after deserialization,
    /// so OnDeserialized rebuilds them and rebinds the facet's delegates to the new instance.
    /// </summary>
    [System.Serializable()]
    public class CashPaymentEvent : BaseTransferEvent, ISAPICashPaymentEvent, ICashPaymentEvent, IShipping, ISAPIBusinessEventHasEventProperties, IMultiCurrencyEnabled,
        ILineCollection<ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase>, ILineCollection
    {
        /// <summary>
        /// Backing fields for mapped columns; CreateFromDynamic writes them directly, which skips
        /// the notifications the property setters raise.
        /// </summary>
        private bool _ChequeAlreadyPrinted;
        private int _DeliveryIntention;
        private int _DeliveryAction;
        private string _Address;
        private bool? _IsElectronicallyProcessed;
        private bool? _IsDeposited;
        private bool? _TaxablePaymentsReporting;
        private int? _LinkedRefundId;
        private int? _TransactionSource;

        /// <summary>
        /// Kept in step with _LinkedRefundId by the Refund setter, which writes the id field
        /// directly.
        /// </summary>
        private BusinessEvent _Refund;
        /// <summary>
        /// The facet reads this through the BusinessEventLine property via a delegate, so a
        /// collection swapped in later is still the one the facet sees.
        /// </summary>
        private ICollection<CashPaymentEventLineBase> _BusinessEventLine;
        private ICollection<CashPaymentEventElectronicPaymentFromCashPaymentLine> _ElectronicRecord;

        /// <summary>
        /// Built lazily on first read or in OnDeserialized; holds a function over the lines rather
        /// than a fixed number.
        /// </summary>
        [NonSerialized]
        private IAmount _effectiveTaxAmount;

        /// <summary>
        /// Unlike the local-currency tax amount this stores a computed number, so it reflects the
        /// lines as they were when it was last initialised.
        /// </summary>
        private decimal? _effectiveTaxAmountForeign;
        private LineCollectionFacet<ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase> _lineCollectionFacet;

        /// <summary>
        /// Reads and writes AllocatedAmount through delegates; rebuilt lazily or in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private IMutableAmount _paidToDateAmount;

        /// <summary>
        /// Called at the end of the parameterless constructor, so every constructor chain,
        /// including the copy and lazy-loading ones, starts with a facet.
        /// </summary>
        private void OnCreated()
        {
            CreateLineCollectionFacet();
        }

        public CashPaymentEvent()
        {
            _Refund = null;
            // The attach and detach callbacks set or clear each line's BusinessEvent
            // back-reference when lines are added or removed; the ElectronicRecord set gets no
            // such callbacks.
            _BusinessEventLine = new NotifyingHashSet<CashPaymentEventLineBase>(this, attach_BusinessEventLine, detach_BusinessEventLine);
            _ElectronicRecord = new NotifyingHashSet<CashPaymentEventElectronicPaymentFromCashPaymentLine>(this);
            // Same value as CashPaymentEvent_TypeId.
            _Type = 4;
            OnCreated();
        }

        /// <summary>
        /// Lazy-loading constructor; this() runs first so the collections and facet exist before
        /// the loaders are stored.
        /// </summary>
        public CashPaymentEvent(ILazyLoader lazyLoader, ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        #region Mapped properties

        [MappedAttribute()]
        [Column("ChequeAlreadyPrinted")]
        public bool ChequeAlreadyPrinted
        {
            get { return _ChequeAlreadyPrinted; }
            set
            {
                // Notifies only on a real change: SendPropertyChanging before the write,
                // SendPropertyChanged with the column name after, then ForceDetectChanges; the
                // other mapped setters follow the same order.
                if ((_ChequeAlreadyPrinted != value))
                {
                    this.SendPropertyChanging();
                    _ChequeAlreadyPrinted = value;
                    this.SendPropertyChanged("ChequeAlreadyPrinted");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("DeliveryIntention")]
        public int DeliveryIntention
        {
            get { return _DeliveryIntention; }
            set
            {
                if ((_DeliveryIntention != value))
                {
                    this.SendPropertyChanging();
                    _DeliveryIntention = value;
                    this.SendPropertyChanged("DeliveryIntention");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("DeliveryAction")]
        public int DeliveryAction
        {
            get { return _DeliveryAction; }
            set
            {
                if ((_DeliveryAction != value))
                {
                    this.SendPropertyChanging();
                    _DeliveryAction = value;
                    this.SendPropertyChanged("DeliveryAction");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

		[MappedAttribute()]
		[Column("Address")]
        [StringLength(4000)]
		public string Address
		{
			get { return _Address; }
			set
			{
				// String inequality compares by value, so null to an empty string counts as a
				// change.
				if ((_Address != value))
				{
					this.SendPropertyChanging();
					_Address = value;
					this.SendPropertyChanged("Address");
                    ((IEntityServices)this).ForceDetectChanges();
				}
			}
		}

        [MappedAttribute()]
        [Column("IsElectronicallyProcessed")]
        public bool? IsElectronicallyProcessed
        {
            get { return _IsElectronicallyProcessed; }
            set
            {
                // Lifted nullable comparison: null and false differ, so setting false on a null
                // value still notifies.
                if ((_IsElectronicallyProcessed != value))
                {
                    this.SendPropertyChanging();
                    _IsElectronicallyProcessed = value;
                    this.SendPropertyChanged("IsElectronicallyProcessed");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("IsDeposited")]
        public bool? IsDeposited
        {
            get { return _IsDeposited; }
            set
            {
                if ((_IsDeposited != value))
                {
                    this.SendPropertyChanging();
                    _IsDeposited = value;
                    this.SendPropertyChanged("IsDeposited");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("TaxablePaymentsReporting")]
        public bool? TaxablePaymentsReporting
        {
            get { return _TaxablePaymentsReporting; }
            set
            {
                if ((_TaxablePaymentsReporting != value))
                {
                    this.SendPropertyChanging();
                    _TaxablePaymentsReporting = value;
                    this.SendPropertyChanged("TaxablePaymentsReporting");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("LinkedRefundId")]
        public int? LinkedRefundId
        {
            get { return _LinkedRefundId; }
            set
            {
                if ((_LinkedRefundId != value))
                {
                    this.SendPropertyChanging();
                    _LinkedRefundId = value;
                    this.SendPropertyChanged("LinkedRefundId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        [Column("TransactionSource")]
        public int? TransactionSource
        {
            get { return _TransactionSource; }
            set
            {
                if ((_TransactionSource != value))
                {
                    this.SendPropertyChanging();
                    _TransactionSource = value;
                    this.SendPropertyChanged("TransactionSource");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        public BusinessEvent Refund
        {
            get
            {
                // The navigation is loaded before the field is read, so the first access can
                // trigger a load.
                _LazyLoader?.Load(this, "Refund");
                _LoadInvoker?.Invoke(_Refund);
                return _Refund;
			}
            set
            {
				if ((_Refund != value))
				{
					this.SendPropertyChanging();

                    _Refund = value;
					this.SendPropertyChanged("Refund");
                    // Only "Refund" is announced; the id is written to the field, so no separate
                    // LinkedRefundId notification is raised. Clearing the refund clears the id.
                    if (value != null)
                        _LinkedRefundId = ((IEntityServices)value).RealId;
					else
                        _LinkedRefundId = null;
                    ((IEntityServices)this).ForceDetectChanges();
				}
            }
        }

        [MappedAttribute()]
        public ICollection<CashPaymentEventLineBase> BusinessEventLine
        {
            get
            {
                _LazyLoader?.Load(this, "BusinessEventLine");
                _LoadInvoker?.Invoke(_BusinessEventLine);
                return _BusinessEventLine;
			}
            set
            {
                // The replacement is stored without comparison and detection is always forced;
                // only a NotifyingHashSet gets this entity's services injected.
                _BusinessEventLine = value;
                (value as NotifyingHashSet<CashPaymentEventLineBase>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        /// <summary>
        /// Attach callback for the line set; marks this entity as changing, then points the line
        /// back at it.
        /// </summary>
        private void attach_BusinessEventLine(CashPaymentEventLineBase entity)
        {
            this.SendPropertyChanging();
            entity.BusinessEvent = this;
        }

        /// <summary>
        /// Detach callback; clears the removed line's back-reference after the changing
        /// notification.
        /// </summary>
        private void detach_BusinessEventLine(CashPaymentEventLineBase entity)
        {
            this.SendPropertyChanging();
            entity.BusinessEvent = null;
        }

        [MappedAttribute()]
        public ICollection<CashPaymentEventElectronicPaymentFromCashPaymentLine> ElectronicRecord
        {
            get
            {
                _LazyLoader?.Load(this, "ElectronicRecord");
                _LoadInvoker?.Invoke(_ElectronicRecord);
                return _ElectronicRecord;
			}
            set
            {
                _ElectronicRecord = value;
                (value as NotifyingHashSet<CashPaymentEventElectronicPaymentFromCashPaymentLine>)?.InjectEntityServices(this);
                ((IEntityServices)this).ForceDetectChanges();
            }
        }

        #endregion

        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // Delegates captured before serialization do not point at this new instance, so they
            // are re-injected before the amounts are rebuilt from the lines.
            _lineCollectionFacet.InjectFuncDelegates(() => BusinessEventLine, () => DirtyPropertyNames);
            InitializeEffectiveTaxAmount();
            InitializeEffectiveTaxAmountForeign();
            InitializePaidToDateAmount();
        }

        /// <summary>
        /// Used by Clone; this() runs first, so Copy overwrites a freshly built facet and empty
        /// collections.
        /// </summary>
        protected CashPaymentEvent(CashPaymentEvent other) : this()
        {
            Copy(other);
        }

        public decimal NonFinanceChargeAmount
        {
            // Sums only lines implementing ICashPaymentEventLine; with lines of 10 and 15.5 plus
            // an electronic line, the result is 25.5 only if the electronic line is not an
            // ICashPaymentEventLine. No matching lines gives 0.
            get { return Lines.OfType<ICashPaymentEventLine>().Sum(l => l.Amount.Value); }
        }

        #region ILineCollection

        public EntityTrackingCollection<ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase> TrackingLines
        {
            // TrackingLines, both explicit Lines implementations and the public Lines property all
            // return the same facet collection.
            get { return _lineCollectionFacet.Lines; }
        }

        EntityTrackingCollection<ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase> ILineCollection<ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase>.Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return TrackingLines; }
        }

        public IList<ICashPaymentEventLineBase> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        #endregion

        #region ICashPaymentEvent

        [MapPropertyFrom("DeliveryIntention")]
        public DocumentAction DocumentActionIntended
        {
            // The setter converts the enum's underlying value with Convert.ToInt16 and goes
            // through DeliveryIntention, so the change is notified and tracked.
            get { return (DocumentAction)DeliveryIntention; }
            set { DeliveryIntention = Convert.ToInt16(value); }
        }

        DocumentAction ICashPaymentEvent.DocumentActionPerformed
        {
            get { return (DocumentAction)DeliveryAction; }
        }

        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            // The helper takes the action just performed plus the current intended and performed
            // actions; Item1 becomes the new intended action and Item2 the new performed one, both
            // written through the notifying setters.
            var documentActions = DocumentActionHelper.GetNextActionIntended(documentActionPerformed, (DocumentAction) DeliveryIntention, (DocumentAction) DeliveryAction);
            DeliveryIntention = (int)documentActions.Item1;
            DeliveryAction = (int)documentActions.Item2;
        }

        public ISAPICashPaymentEvent Clone()
        {
            // Returns a new instance through the copy constructor rather than a shared reference.
            return new CashPaymentEvent(this);
        }

        IAmount ICashPaymentEvent.EffectiveTaxAmount
        {
            get
            {
                // Created on first read; later reads return the same object.
                if (_effectiveTaxAmount == null)
                    InitializeEffectiveTaxAmount();
                return _effectiveTaxAmount;
            }
        }

        private void InitializeEffectiveTaxAmount()
        {
            // The Amount is given a function over the current taxable lines, not a precomputed
            // total.
            _effectiveTaxAmount = new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }

        decimal ICashPaymentEvent.EffectiveTaxAmountForeign
        {
            get
            {
                // Initialised once when empty; after that it changes only in UpdateCachedAmounts
                // or OnDeserialized.
                if (!_effectiveTaxAmountForeign.HasValue)
                    InitializeEffectiveTaxAmountForeign();
                return _effectiveTaxAmountForeign.GetValueOrDefault();
            }
        }

        private void InitializeEffectiveTaxAmountForeign()
        {
            _effectiveTaxAmountForeign = GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());
        }

        IMutableAmount ICashPaymentEvent.PaidToDate
        {
            get
            {
                if (_paidToDateAmount == null)
                    InitializePaidToDateAmount();
                return _paidToDateAmount;
            }
        }

        private void InitializePaidToDateAmount()
        {
            // PaidToDate has no storage of its own: reads return AllocatedAmount and writes set
            // it.
            _paidToDateAmount = new MutableAmount(() => AllocatedAmount, value => AllocatedAmount = value);
        }

        #endregion

        #region ISAPICashPaymentEvent

        /// <summary>
        /// Both interfaces expose the same PaidToDate object.
        /// </summary>
        IMutableAmount ISAPICashPaymentEvent.PaidToDate => ((ICashPaymentEvent)this).PaidToDate;

        int? ISAPICashPaymentEvent.ReversedCashPaymentEventId
        {
            // The reversed-event id is stored in the base ReversalBusinessEventId; the read-only
            // ICashPaymentEvent view routes through this one.
            get { return ReversalBusinessEventId; }
            set { ReversalBusinessEventId = value; }
        }

        int? ICashPaymentEvent.ReversedCashPaymentEventId
        {
            get { return ((ISAPICashPaymentEvent)this).ReversedCashPaymentEventId; }
        }

        bool? ISAPICashPaymentEvent.IsElectronicallyProcessed
        {
            get { return IsElectronicallyProcessed; }
            set { IsElectronicallyProcessed = value; }
        }

        bool? ICashPaymentEvent.IsElectronicallyProcessed
        {
            get { return IsElectronicallyProcessed; }
        }

        public bool IsElectronicPayment
        {
            // True when at least one line is an electronic payment line; an empty line set gives
            // false.
            get { return Lines.Any(x => x is ICashPaymentEventElectronicPaymentLine); }
        }

        #endregion

        #region business IPersistable

        public override IEnumerable<API.Core.IPersistable> GetListForAttach()
        {
            // Base persistables come first, followed by the facet's line entities.
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The facet's deletions are merged with the base change list; the update list is built
            // the same way.
            return
                _lineCollectionFacet.GetChangeListForDelete()
                    .MergeWith(base.GetChangeListForDelete());
        }

        public override void PrepareForUpdate()
        {
            // Order matters: base and line preparation run before the cached totals are
            // recomputed, so the totals see the prepared lines.
            base.PrepareForUpdate();
            _lineCollectionFacet.PrepareForUpdate();
            UpdateCachedAmounts();
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate()
                .MergeWith(base.GetChangeListForUpdate());
        }

        private void UpdateCachedAmounts()
        {
            // CachedAmount is the exclusive total of finance lines; the tax is taken in local
            // currency.
            CachedAmount = GetAmount();
            CachedTaxAmount = ((ICashPaymentEvent)this).EffectiveTaxAmount.ValueInLocalCurrency;
            // Foreign caches are refreshed only when a foreign currency is set and otherwise left
            // as they were. The foreign tax is re-initialised first because its stored number
            // would otherwise be stale.
            if (ForeignCurrencyId != null)
            {
                CachedAmountForeign = GetAmountForeign();
                InitializeEffectiveTaxAmountForeign();
                CachedTaxAmountForeign = ((ICashPaymentEvent)this).EffectiveTaxAmountForeign;
            }
        }

        #endregion

        #region business IReversable

        public void Reverse()
        {
            // Clears the 13-period flag, then reverses every line and, for taxable lines, any tax
            // transaction. Each line is cast directly to CashPaymentEventLineBase, which throws if
            // a line is of another type.
            DateOccurredIs13Period = false;
            foreach (var line in Lines)
            {
                ((CashPaymentEventLineBase)line).Reverse();
                (line as ITaxableLine)?.TaxTransaction?.Reverse();
            }
        }

        #endregion

        #region API IShipping

        DocumentAction IShipping.DocumentActionIntended
        {
            // Forwards to the ICashPaymentEvent member, so both interfaces share
            // DeliveryIntention.
            get { return ((ICashPaymentEvent)this).DocumentActionIntended; }
            set { ((ICashPaymentEvent)this).DocumentActionIntended = value; }
        }

        #endregion

        #region Helpers

        private void CreateLineCollectionFacet()
        {
            // Delegates rather than values are passed, so the facet always reads the current line
            // collection and dirty-property list.
            _lineCollectionFacet =
                new LineCollectionFacet
                    <ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase>
                    (this, () => BusinessEventLine, () => DirtyPropertyNames);
        }

        #endregion

        protected void Copy(CashPaymentEvent other)
        {
            // Beyond base.Copy, this copies Address through its notifying setter, UseSuppliedUid,
            // and a facet built from the source's facet but bound to this instance.
            base.Copy(other);

            Address = other.Address;
            UseSuppliedUid = other.UseSuppliedUid;
            _lineCollectionFacet =
                new LineCollectionFacet
                    <ICashPaymentEventLineBase, ISAPICashPaymentEventLineBase, CashPaymentEventLineBase>
                    (other._lineCollectionFacet, this, () => BusinessEventLine, () => DirtyPropertyNames);
        }

        protected override void OnDateOccurredChanging()
        {
            base.OnDateOccurredChanging();
            // A changed date clears the 13-period flag, as Reverse does.
            DateOccurredIs13Period = false;
        }

        public override void PrepareForInsert()
        {
            // Same order as PrepareForUpdate: base, then the lines, then the cached totals.
            base.PrepareForInsert();
            _lineCollectionFacet.PrepareForInsert();

            UpdateCachedAmounts();
        }

        protected override decimal GetAmount()
        {
            // Only lines implementing IFinanceLine count toward the exclusive total; the foreign
            // variant below filters the same way.
            return GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

        protected override decimal GetAmountForeign()
        {
            return GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());
        }

        internal static CashPaymentEvent CreateFromDynamic(dynamic cashPaymentEvent, ICollection<CashPaymentEventLineBase> cashPaymentEventLineBases)
        {
            // Builds an entity from a dynamic row plus preloaded lines; fields are set directly,
            // so no change notifications are raised.
            var t = new CashPaymentEvent();
            BaseTransferEvent.CreateFromDynamic(t, cashPaymentEvent);

            // Set after the base fields have been copied from the row.
            t._RecordID = cashPaymentEvent.RecordID;
            t._Address = cashPaymentEvent.Address;
            t._ChequeAlreadyPrinted = cashPaymentEvent.ChequeAlreadyPrinted;
            t._DeliveryAction = cashPaymentEvent.DeliveryAction;
            t._DeliveryIntention = cashPaymentEvent.DeliveryIntention;
            t._IsDeposited = cashPaymentEvent.IsDeposited;
            t._LinkedRefundId = cashPaymentEvent.LinkedRefundId;
            t._IsElectronicallyProcessed = cashPaymentEvent.IsElectronicallyProcessed;
            t._TaxablePaymentsReporting = cashPaymentEvent.TaxablePaymentsReporting;
            t._TransactionSource = cashPaymentEvent.TransactionSource;
            // An empty line collection is replaced by a new NotifyingHashSet built without
            // attach/detach callbacks; a non-empty one is used as given. A null collection throws
            // on Count.
            t._BusinessEventLine = cashPaymentEventLineBases.Count == 0 ? new NotifyingHashSet<CashPaymentEventLineBase>() : cashPaymentEventLineBases;

            // Rebuilt after the line collection is assigned so the facet starts from the loaded
            // lines.
            t.CreateLineCollectionFacet();

            return t;
        }

        public bool AreThesePropertiesDirty(List<string> properties)
        {
            // True when any dirty property name is in the list; an empty list gives false.
            return DirtyPropertyNames.Any(properties.Contains);
        }

        [NonSerialized]
        public static new int CashPaymentEvent_TypeId = 4;

        /// <summary>
        /// Plain property with no mapped attribute; Copy carries it over.
        /// </summary>
        public bool UseSuppliedUid { get; set; }

        public TransactionSourceOption? CashPaymentEventSource
        {
            // A null TransactionSource reads as None, so the getter never yields null; any stored
            // integer is converted, even one that is not a defined member. Setting null stores
            // null, while setting None stores None's integer value, so both read back as None.
            get => TransactionSource == null ? TransactionSourceOption.None : (TransactionSourceOption)Enum.ToObject(typeof(TransactionSourceOption), TransactionSource);
            set => TransactionSource = value == null ? (int?)null : (int)value;
        }
    }
}
