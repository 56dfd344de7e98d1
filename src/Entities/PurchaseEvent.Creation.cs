/*
 * Brings a purchase event into a usable state after deserialization, after loading from the store,
 * and when building it from a dynamic row. It also supplies the exclusive amount totals.
 * OnDeserialized and OnLoaded both take the first-loaded snapshots, which read GetAmount and
 * GetAmountForeign. Those two methods choose between historical lines and finance lines.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Validation;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    partial class PurchaseEvent
    {
        /// <summary>
        /// Null counts as not purged. When this is true, PrepareForUpdate skips the line, term and
        /// cached-total work.
        /// </summary>
        public bool? IsPurged { get; set; }

        /// <summary>
        /// Deserialization hook, OnDeserializing, OnDeserialized, OnSerializing, OnSerialized
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            // The facet's delegates are bound to one instance, so they are re-pointed at this
            // deserialized object before any snapshot reads the lines.
            _lineCollectionFacet.InjectFuncDelegates(() => BusinessEventLine, () => DirtyPropertyNames);
            // Each snapshot is tried on its own. A NullReferenceException in one is swallowed so
            // the rest still run, and any field left null is built by its lazy getter on first
            // read.
            try
            {
                InitializeFirstLoadedAmount();
            }
            catch (NullReferenceException) { }

            try
            {
                InitializeFirstLoadedInclusiveAmount();
            }
            catch (NullReferenceException) { }

            try
            {
                InitializeFirstLoadedTaxAmount();
            }
            catch (NullReferenceException) { }

            try
            {
                InitializeEffectiveTaxAmount();
            }
            catch (NullReferenceException) { }

            try
            {
                InitializePaidToDateAmount();
            }
            catch (NullReferenceException) { }
        }

        /// <summary>
        /// After base loading, captures the values as they came from the store: the amount, tax and
        /// inclusive totals, the category id with null stored as 0, the freight total, the event id
        /// and the currency id.
        /// </summary>
        public override void OnLoaded()
        {
            base.OnLoaded();
            InitializeFirstLoadedAmount();
            InitializeFirstLoadedTaxAmount();
            InitializeFirstLoadedInclusiveAmount();
            FirstLoadedCategoryId = CategoryId.HasValue ? CategoryId.Value : 0;
            FirstLoadedFreightAmount = GetFreightAmount();
            FirstLoadedEventId = EventId;
            FirstLoadedCurrencyId = ForeignCurrencyId;
        }

        /// <summary>
        /// Any historical line makes the event historical. In that case the total is the sum of
        /// those lines' local amounts, and every other line is ignored; for example, historical
        /// lines of 40 and 60 give 100. Otherwise the base exclusive total over the finance lines
        /// is used.
        /// </summary>
        protected override decimal GetAmount()
        {
            return IsHistorical
                       ? Lines.OfType<IPurchaseEventHistoricalLine>().Sum(l => l.Amount.ValueInLocalCurrency)
                       : GetExclusiveAmountTotal(Lines.OfType<IFinanceLine>());
        }

        /// <summary>
        /// Foreign counterpart of GetAmount. A historical line with no foreign amount adds 0.
        /// </summary>
        protected override decimal GetAmountForeign()
        {
            return IsHistorical
                       ? Lines.OfType<IPurchaseEventHistoricalLine>().Sum(l => l.AmountForeign.GetValueOrDefault())
                       : GetExclusiveAmountForeignTotal(Lines.OfType<IFinanceLine>());
        }

        /// <summary>
        /// Sums Amount.Value over the freight lines. No freight lines gives 0.
        /// </summary>
        private decimal GetFreightAmount()
        {
            return Lines.OfType<IPurchaseEventFreightLine>().Sum(l => l.Amount.Value);
        }

        /// <summary>
        /// Builds an event from a dynamic row by writing backing fields directly, so the setters'
        /// checks, notifications and navigation syncing do not run. Only the ids of the quote,
        /// order and shipping method are set, while Term is built from the same row.
        /// </summary>
        internal static PurchaseEvent CreateFromDynamic(dynamic purchaseEvent, ICollection<PurchaseEventLineBase> purchaseEventLineBases)
        {
            var ret = new PurchaseEvent();
            ret.OnCreated();
            BaseTransferEvent.CreateFromDynamic(ret, purchaseEvent);
            // The record id is read from the row's RecordID2 member.
            ret._RecordID = purchaseEvent.RecordID2;
            ret._ReferenceForCard = purchaseEvent.ReferenceForCard;
            ret._Comment = purchaseEvent.Comment;
            ret._ShippingMethodId = purchaseEvent.ShippingMethodId;
            ret._PromisedDate = purchaseEvent.PromisedDate;
            ret._Address = purchaseEvent.Address;
            ret._DeliveryAction = purchaseEvent.DeliveryAction;
            ret._AppliedAmount = purchaseEvent.AppliedAmount;
            ret._AppliedAmountForeign = purchaseEvent.AppliedAmountForeign;
            ret._SourcePurchaseQuoteId = purchaseEvent.SourcePurchaseQuoteId;
            ret._SourcePurchaseOrderId = purchaseEvent.SourcePurchaseOrderId;
            ret._PurchaseOrigin = purchaseEvent.PurchaseOrigin;
            ret._IsDeposited = purchaseEvent.IsDeposited;
            ret._CachedDateClosed = purchaseEvent.CachedDateClosed;
            ret._TermsId = purchaseEvent.TermsId;
            ret._DeliveryIntention = purchaseEvent.DeliveryIntention;
            ret._TaxablePaymentsReporting = purchaseEvent.TaxablePaymentsReporting;
            ret._Term = Term.CreateFromDynamic(purchaseEvent);
            // A non-empty collection replaces the constructor's notifying set and is kept as
            // given. An empty one is swapped for a new NotifyingHashSet created without this event
            // or the callbacks. A null collection throws at Count.
            if (purchaseEventLineBases.Count != 0)
            {
                ret._BusinessEventLine = purchaseEventLineBases;
            }
            else
            {
                ret._BusinessEventLine = new NotifyingHashSet<PurchaseEventLineBase>();
            }

            return ret;
        }
    }
}
