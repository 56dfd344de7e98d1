/*
 * Implements the purchase-event interfaces on top of the stored columns. That covers inventory
 * aliases, first-loaded snapshots, line views, voucher totals and status, document-action
 * tracking, save preparation, reversal and e-invoice events. Snapshot getters build their value on
 * first read through the Initialize methods. Live totals such as InclusiveAmount and
 * EffectiveTaxAmount are Amount objects over delegates that read the lines and terms. The prepare
 * methods refresh the cached amount and tax columns from the lines and copy the term value object
 * back into Term before saving.
 */
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using System.Linq;
using System;
using VALNEVIK.Huxley.API.Enums;
using System.Collections.Generic;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    partial class PurchaseEvent
    {
        #region IInventoryBasedEvent Members

        /// <summary>
        /// The explicit inventory aliases forward to CategoryId, DateOccurred, Memo and EventId, so
        /// writes go through those tracked setters.
        /// </summary>
        int? IBaseInventoryBasedEvent.InventoryCategoryId
        {
            get
            {
                return CategoryId;
            }
            set
            {
                CategoryId = value;
            }
        }

        DateTime IBaseInventoryBasedEvent.InventoryDateOccurred
        {
            get
            {
                return DateOccurred;
            }
            set
            {
                DateOccurred = value;
            }
        }

        string IBaseInventoryBasedEvent.InventoryMemo
        {
            get
            {
                return Memo;
            }
            set
            {
                Memo = value;
            }
        }

        string IBaseInventoryBasedEvent.InventoryEventId
        {
            get
            {
                return EventId;
            }
            set
            {
                EventId = value;
            }
        }

        /// <summary>
        /// Read-only alias of the business event's reversal id.
        /// </summary>
        int? IBaseInventoryBasedEvent.InventoryReversalBusinessEventId
        {
            get { return ((IBusinessEventBase)this).ReversalBusinessEventId; }
        }

        /// <summary>
        /// OfType is deferred, so Lines is filtered to inventory lines again on each enumeration.
        /// </summary>
        public IEnumerable<IInventoryBasedEventLine> InventoryEventLines
        {
            get
            {
                return Lines.OfType<IInventoryBasedEventLine>();
            }
        }

        #endregion

        #region IFinancialEvent Members

        /// <summary>
        /// Built on first read if OnLoaded or deserialization has not already taken it.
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

        /// <summary>
        /// Set by InitializeFirstLoadedAmount or Copy, and 0 until then. The getter never
        /// initializes it itself.
        /// </summary>
        public decimal FirstLoadedAmountForeign
        {
            get { return _firstLoadedAmountForeign; }
        }

        public int? FirstLoadedCurrencyId { get; set; }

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
        /// Has its own nullable cache, so reading it can run InitializeFirstLoadedInclusiveAmount
        /// even when the local wrapper already exists.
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

        public int FirstLoadedCategoryId { get; set; }

        public string FirstLoadedEventId { get; set; }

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

        /// <summary>
        /// A null cache runs InitializeFirstLoadedTaxAmount, which also rebuilds the local tax
        /// snapshot.
        /// </summary>
        public decimal FirstLoadedTaxAmountForeign
        {
            get
            {
                if (!_firstLoadedTaxAmountForeign.HasValue)
                {
                    InitializeFirstLoadedTaxAmount();
                }

                return _firstLoadedTaxAmountForeign.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Set by OnLoaded and Copy, and read back unchanged.
        /// </summary>
        public decimal FirstLoadedFreightAmount
        {
            get { return _firstLoadedFreightAmount; }
            internal set { _firstLoadedFreightAmount = value; }
        }

        /// <summary>
        /// Computes both exclusive totals now. The local total lives in a captured variable, so the
        /// returned MutableAmount can be changed without touching the entity or its lines. The
        /// foreign total is stored as a plain decimal.
        /// </summary>
        private void InitializeFirstLoadedAmount()
        {
            var innerState = GetAmount();
            var innerForeignState = GetAmountForeign();
            _firstLoadedAmount = new MutableAmount(() => innerState, _v => innerState = _v);
            _firstLoadedAmountForeign = innerForeignState;
        }

        /// <summary>
        /// Each decimal is computed only while null, as the first-loaded amount plus the
        /// first-loaded tax, which may build those snapshots first. For example, a snapshot amount
        /// of 100 with tax of 15 gives 115. The wrapper reads and writes the cached decimal, so a
        /// value set through it survives a later rebuild.
        /// </summary>
        private void InitializeFirstLoadedInclusiveAmount()
        {
            if (_firstLoadedInclusiveAmountDecimal == null)
            {
                _firstLoadedInclusiveAmountDecimal = FirstLoadedAmount.ValueInLocalCurrency + FirstLoadedTaxAmount.ValueInLocalCurrency;
            }
            if (_firstLoadedInclusiveAmountForeignDecimal == null)
            {
                _firstLoadedInclusiveAmountForeignDecimal = FirstLoadedAmountForeign + FirstLoadedTaxAmountForeign;
            }
            _firstLoadedInclusiveAmount = new MutableAmount(() => _firstLoadedInclusiveAmountDecimal.GetValueOrDefault(), _v => _firstLoadedInclusiveAmountDecimal = _v);
        }

        /// <summary>
        /// Reads the live effective tax once into a local, so this snapshot stays fixed as the
        /// lines change.
        /// </summary>
        private void InitializeFirstLoadedTaxAmount()
        {
            var innerTaxState = EffectiveTaxAmount.ValueInLocalCurrency;
            _firstLoadedTaxAmount = new Amount(() => innerTaxState);
            _firstLoadedTaxAmountForeign = GetEffectiveTaxAmountForeign();
        }

        #endregion

        #region ILineCollection Members

        /// <summary>
        /// Every line view returns the same facet Lines collection.
        /// </summary>
        EntityTrackingCollection<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase> ILineCollection<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase>.Lines
        {
            get
            {
                return _lineCollectionFacet.Lines;
            }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return ((ILineCollection<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase>)this).Lines; }
        }

        public EntityTrackingCollection<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase> TrackingLines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        public IList<IPurchaseEventLineBase> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        #endregion

        #region Shipping Validation Interface

        DocumentAction IShipping.DocumentActionIntended
        {
            get { return DocumentActionIntended; }
            set { DocumentActionIntended = value; }
        }


        /// <summary>
        /// Can be set only from within the assembly.
        /// </summary>
        public int? OrderId { get; internal set; }

        // COMPATIBILITY (T1113640)
        public DateTime DiscountDate
        {
            // Reads the _termVO field directly, which CreditTermsInternal fills on its first read,
            // and uses DateOccurred as the start date.
            get { return _termVO.GetDiscountDate(DateOccurred); }
        }

        // COMPATIBILITY (T1113640)
        public IAmount DiscountAmount
        {
            get
            {
                // Built once, with a delegate that takes the term discount on the current
                // inclusive local amount.
                return _discountAmount ??
                       (_discountAmount =
                        new Amount(() => _termVO.GetDiscountAmount(InclusiveAmount.ValueInLocalCurrency)));
            }
        }

        // COMPATIBILITY (T1113640)
        public IAmount InclusiveAmount
        {
            get
            {
                // Built once, with a delegate that adds the exclusive Amount.Value and the
                // effective local tax.
                return _inclusiveAmount ??
                       (_inclusiveAmount =
                        new Amount(() => (((IBaseTransferEventBase)this).Amount.Value + ((IVoucher)this).EffectiveTaxAmount.ValueInLocalCurrency)));
            }
        }

        // COMPATIBILITY (T1113640)
        public decimal InclusiveAmountForeign
        {
            get
            {
                IBaseTransferEventBase item = this;
                // A null foreign amount counts as 0.
                return item.AmountForeign.GetValueOrDefault() + ((IVoucher)this).EffectiveTaxAmountForeign;
            }
        }

        // COMPATIBILITY (T1113640)
        public DateTime DueDate
        {
            get { return _termVO.GetDueDate(DateOccurred); }
        }

        // COMPATIBILITY (T1113640)
        public decimal FreightAmount
        {
            // Recomputed from the freight lines on every read, unlike FirstLoadedFreightAmount.
            get { return GetFreightAmount(); }
        }

        // COMPATIBILITY (T1113640)
        public IAmount EffectiveTaxAmount
        {
            get
            {
                if (_effectiveTaxAmount == null)
                {
                    InitializeEffectiveTaxAmount();
                }

                return _effectiveTaxAmount;
            }
        }

        // COMPATIBILITY (T1113640)
        public decimal EffectiveTaxAmountForeign
        {
            get { return GetEffectiveTaxAmountForeign(); }
        }

        /// <summary>
        /// Historical events sum the foreign tax of lines that have a tax transaction, counting a
        /// missing transaction as 0. Other events use the base total over taxable lines.
        /// </summary>
        private decimal GetEffectiveTaxAmountForeign()
        {
            return IsHistorical
                       ? Lines.OfType<IPurchaseEventHistoricalLine>().Sum(l => (l.TaxTransaction != null) ? l.TaxTransaction.EffectiveTaxAmountForeign : decimal.Zero)
                       : GetEffectiveTaxAmountForeignTotal(Lines.OfType<ITaxableLine>());
        }

        // COMPATIBILITY (T1113640)
        public bool IsOpen
        {
            get
            {
                ISAPIPurchaseEvent item = this;
                // Local events compare exclusive amount plus effective tax with PaidToDate.
                // Foreign events compare the foreign totals with PaidToDateForeign. For example,
                // 100 plus 10 tax with 110 paid is not open, while 120 paid is open and also
                // overpaid.
                if (!item.IsForeignPurchase)
                {
                    return (item.Amount.Value + ((IVoucher)item).EffectiveTaxAmount.Value) != PaidToDate.Value;
                }

                return (item.AmountForeign.GetValueOrDefault() + ((IVoucher)item).EffectiveTaxAmountForeign) !=
                       PaidToDateForeign;
            }
        }

        // COMPATIBILITY (T1113640)
        public bool IsOverpaid
        {
            get
            {
                ISAPIPurchaseEvent item = this;
                // Uses the same totals as IsOpen, but is true only when the payments exceed the
                // total.
                if (!item.IsForeignPurchase)
                {
                    return (item.Amount.Value + ((IVoucher)item).EffectiveTaxAmount.Value) < PaidToDate.Value;
                }

                return (item.AmountForeign.GetValueOrDefault() + ((IVoucher)item).EffectiveTaxAmountForeign) <
                       PaidToDateForeign;
            }
        }

        // COMPATIBILITY (T1113640)
        public DateTime? DateClosed
        {
            get { return CachedDateClosed; }
            set { CachedDateClosed = value; }
        }

        // COMPATIBILITY (T1113640)
        public IMutableAmount PaidToDate
        {
            // Built once as a MutableAmount over AppliedAmount, so writes through it get that
            // setter's precision check and change notifications.
            get
            {
                if (_paidToDateAmount == null)
                {
                    InitializePaidToDateAmount();
                }

                return _paidToDateAmount;
            }
        }

        // COMPATIBILITY (T1113640)
        public decimal PaidToDateForeign
        {
            // Direct alias of AppliedAmountForeign in both directions.
            get { return AppliedAmountForeign; }
            set { AppliedAmountForeign = value; }
        }

        // COMPATIBILITY (T1113640)
        public ITerm CreditTerms
        {
            // Exposes the cached term value object rather than the Term entity. Edits reach Term
            // only when a prepare method converts the value object back.
            get { return CreditTermsInternal; }
        }


        // COMPATIBILITY (T1113640)
        public VoucherOrigin Origin
        {
            get
            {
                // Casts the stored number to the enum without a defined-value check. Null gives
                // Unspecified.
                if (PurchaseOrigin.HasValue)
                {
                    return (VoucherOrigin)PurchaseOrigin.Value;
                }
                return VoucherOrigin.Unspecified;
            }
            set
            {
                // Convert.ToInt16 turns the enum into its number for the nullable column.
                PurchaseOrigin = Convert.ToInt16(value);
            }
        }

        // COMPATIBILITY (T1365208)
        public bool IsHistorical
        {
            get
            {
                // Scans the lines on every call, and one historical line is enough to make it
                // true.
                return Lines.OfType<IPurchaseEventHistoricalLine>().Any();
            }
        }


        // COMPATIBILITY (T1365208)
        public DocumentAction DocumentActionIntended
        {
            get { return (DocumentAction)DeliveryIntention; }
            set { DeliveryIntention = Convert.ToInt16(value); }
        }

        // COMPATIBILITY (T1365208)
        public DocumentAction DocumentActionPerformed
        {
            get { return (DocumentAction)DeliveryAction; }
        }

        // COMPATIBILITY (T1365208)
        public void UpdateActionPerformed(DocumentAction documentActionPerformed)
        {
            // The helper returns the next intended and performed actions as a pair. Both are
            // written through the setters so each change is tracked.
            var result = DocumentActionHelper.GetNextActionIntended(documentActionPerformed,
                                                                    (DocumentAction)DeliveryIntention,
                                                                    (DocumentAction)DeliveryAction);

            DeliveryIntention = (int)result.Item1;
            DeliveryAction = (int)result.Item2;
        }

        private void InitializeEffectiveTaxAmount()
        {
            // The historical-or-not branch is chosen once, when the amount object is built. This
            // field is rebuilt only after deserialization or while it is null.
            _effectiveTaxAmount = IsHistorical
                                      ? (IAmount)new Amount(() => Lines.OfType<IPurchaseEventHistoricalLine>().Sum(l => (l.TaxTransaction != null) ? l.TaxTransaction.EffectiveTaxAmount.Value : decimal.Zero))
                                      : new Amount(() => GetEffectiveTaxAmountTotal(Lines.OfType<ITaxableLine>()));
        }

        private void InitializePaidToDateAmount()
        {
            _paidToDateAmount = new MutableAmount(() => AppliedAmount, _v => AppliedAmount = _v);
        }

        #endregion

        #region Save Methods
        /// <summary>
        /// Adds the line facet's entities, with Term passed in as an extra entity, to the base
        /// attach list.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach(new IPersistable[] { Term }));
        }

        /// <summary>
        /// After base preparation, the historical tax transactions take the event date and the
        /// facet prepares the lines. The cached totals are then read from the lines, with the
        /// foreign columns written only for foreign purchases. Finally the term value object is
        /// copied into Term.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();

            // Each historical line's tax transaction is dated to DateOccurred.
            Lines.OfType<IPurchaseEventHistoricalLine>().Where(l => l.TaxTransaction != null).Select(l => l.TaxTransaction).Cast<ISAPITaxTransaction>().ForEach(t => t.Date = DateOccurred);

            _lineCollectionFacet.PrepareForInsert();

            CachedAmount = GetAmount();
            CachedTaxAmount = EffectiveTaxAmount.Value;

            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = EffectiveTaxAmountForeign;
            }

            VALNEVIK.Huxley.BusinessLayer.Entities.Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);
        }

        /// <summary>
        /// Merges the line facet's delete change list with the base one.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            return _lineCollectionFacet.GetChangeListForDelete().MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// Same steps as insert, except that a purged event still re-dates its tax transactions but
        /// skips line preparation, the term copy and the cached totals.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            Lines.OfType<IPurchaseEventHistoricalLine>().Where(l => l.TaxTransaction != null).Select(l => l.TaxTransaction).Cast<ISAPITaxTransaction>().ForEach(t => t.Date = DateOccurred);

            if (!IsPurged.GetValueOrDefault())
            {
                _lineCollectionFacet.PrepareForUpdate();

                VALNEVIK.Huxley.BusinessLayer.Entities.Term.ConvertValueObjectToDataEntity(Term, CreditTermsInternal);

                CachedAmount = GetAmount();
                CachedTaxAmount = EffectiveTaxAmount.Value;

                if (IsForeignPurchase)
                {
                    CachedAmountForeign = GetAmountForeign();
                    CachedTaxAmountForeign = EffectiveTaxAmountForeign;
                }
            }
        }

        /// <summary>
        /// Merges the line facet's update change list with the base one.
        /// </summary>
        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate().MergeWith(base.GetChangeListForUpdate());
        }

        /// <summary>
        /// Adds each e-invoice event to the entities deleted along with this event.
        /// </summary>
        public override void PrepareForDelete()
        {
            base.PrepareForDelete();

            AddPersistableEntitiesForDelete(EInvoiceEvent.Cast<IPersistable>());
        }
        #endregion

        #region Reverse Methods


        /// <summary>
        /// Negates the cached totals and reverses each line. The local value comes from the current
        /// Amount rather than the cache, so an Amount of 250 stores -250. The foreign value negates
        /// the existing cached one.
        /// </summary>
        public void Reverse()
        {
            CachedAmount = -((IBaseTransferEventBase)this).Amount.Value;
            CachedAmountForeign = -CachedAmountForeign;
            foreach (var purchaseEventLineBase in Lines)
            {
                purchaseEventLineBase.Reverse();
            }
        }


        #endregion

        #region IEInvoiceEvents members

        public IEnumerable<IEInvoiceEvent> EInvoiceEventList => EInvoiceEvent;

        /// <summary>
        /// Adds a new entity holding copies of five fields, so the caller's instance is not itself
        /// added.
        /// </summary>
        public void AddEInvoiceEvent(IEInvoiceEvent eInvoiceEvent)
        {
            EInvoiceEvent.Add(new EInvoiceEvent
            {
                APPDevKey = eInvoiceEvent.APPDevKey,
                DateOccurred = eInvoiceEvent.DateOccurred,
                ResponseCode = eInvoiceEvent.ResponseCode,
                ResponseReason = eInvoiceEvent.ResponseReason,
                StatusCode = eInvoiceEvent.StatusCode,
            });
        }

        #endregion
    }
}
