/*
 * Maps the API and inventory interface properties onto the base event's fields and exposes the
 * lines through the facet set up in the generated half. It also ties line handling into
 * persistence. Before insert and update, the base and the facet prepare first; then the local
 * amount and tax totals are cached from the lines. Foreign totals are cached only when a foreign
 * currency id is set. Delete and update change lists merge the facet's list with the base's, and
 * the attach list appends the facet's items after the base's.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public partial class ReceiveItemEvent : IReceiveItemEvent, IBaseInventoryBasedEvent, ILineCollection<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>
    {
        [NonSerialized]
        public static int ReceiveItemEvent_TypeId = 8; // Static to eliminate enum calls at runtime.

        /// <summary>
        /// Read-only through this interface; it returns the base RecordID.
        /// </summary>
        int VALNEVIK.Huxley.API.Core.IEntity.Id
        {
            get { return RecordID; }
        }

        /// <summary>
        /// The reversed event id is stored in the base ReversalBusinessEventId; the read-only
        /// IReceiveItemEvent and inventory versions below both read through this property.
        /// </summary>
        int? ISAPIReceiveItemEvent.ReversedReceiveItemEventId
        {
            get { return ReversalBusinessEventId; }
            set { ReversalBusinessEventId = value; }
        }

        /// <summary>
        /// These inventory properties forward reads and writes to the matching base fields.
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
            get { return ((ISAPIReceiveItemEvent)this).ReversedReceiveItemEventId; }
        }

        int? IReceiveItemEvent.ReversedReceiveItemEventId
        {
            get { return ((ISAPIReceiveItemEvent)this).ReversedReceiveItemEventId; }
        }

        /// <summary>
        /// Reversal is delegated to each line in the facet's order; with no lines nothing happens.
        /// </summary>
        public void Reverse()
        {
            foreach (var line in _lineCollectionFacet.Lines)
            {
                line.Reverse();
            }
        }

        #region Implementation of lines.

        public IList<IReceiveItemEventLine> Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        public override void OnLoaded()
        {
            base.OnLoaded();
        }

        /// <summary>
        /// Base items come first, followed by the facet's items for the lines.
        /// </summary>
        public override IEnumerable<IPersistable> GetListForAttach()
        {
            return base.GetListForAttach().Concat(_lineCollectionFacet.GetListForAttach());
        }

        /// <summary>
        /// Base and line preparation run first so that line amounts and tax transactions are
        /// settled before the totals are cached from them.
        /// </summary>
        public override void PrepareForInsert()
        {
            base.PrepareForInsert();
            _lineCollectionFacet.PrepareForInsert();

            // Only lines with a tax transaction count toward tax, while GetAmount counts every
            // line: with lines of 100 and 50 where only the first carries tax of 25, CachedAmount
            // is 150 and CachedTaxAmount is 25.
            List<IReceiveItemEventLine> lines = Lines.Where(l => l.TaxTransaction != null).ToList();
            CachedAmount = GetAmount();
            CachedTaxAmount = lines.Sum(a => a.TaxTransaction.EffectiveTaxAmount.Value);
            // Foreign totals are cached only when a foreign currency is set; for local purchases
            // the cached foreign fields are left as they were.
            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = lines.Sum(a => a.TaxTransaction.EffectiveTaxAmountForeign);
            }
        }

        public override IChangeList<IPersistable> GetChangeListForDelete()
        {
            // The facet's change list is the receiver, and the base list is merged into it.
            return _lineCollectionFacet.GetChangeListForDelete()
                .MergeWith(base.GetChangeListForDelete());
        }

        /// <summary>
        /// Repeats the insert-time caching so totals and tax stay in step with any edited
        /// lines.
        /// </summary>
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            _lineCollectionFacet.PrepareForUpdate();

            // Same filtering and caching as at insert, so totals follow any lines added, removed
            // or edited since.
            List<IReceiveItemEventLine> lines = Lines.Where(l => l.TaxTransaction != null).ToList();
            CachedAmount = GetAmount();
            CachedTaxAmount = lines.Sum(a => a.TaxTransaction.EffectiveTaxAmount.Value);
            // For local purchases the cached foreign fields keep their earlier values.
            if (IsForeignPurchase)
            {
                CachedAmountForeign = GetAmountForeign();
                CachedTaxAmountForeign = lines.Sum(a => a.TaxTransaction.EffectiveTaxAmountForeign);
            }
        }

        public override IChangeList<IPersistable> GetChangeListForUpdate()
        {
            return _lineCollectionFacet.GetChangeListForUpdate()
                .MergeWith(base.GetChangeListForUpdate());
        }

        #endregion

        #region ILineCollection implementation

        /// <summary>
        /// Both explicit line properties return the facet's collection; the non-generic one casts
        /// to the generic interface, so the two give the same object.
        /// </summary>
        EntityTrackingCollection<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine> ILineCollection<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>.Lines
        {
            get { return _lineCollectionFacet.Lines; }
        }

        IEntityTrackingCollection ILineCollection.Lines
        {
            get { return ((ILineCollection<IReceiveItemEventLine, ISAPIReceiveItemEventLine, ReceiveItemEventLine>) this).Lines; }
        }

        /// <summary>
        /// True whenever ForeignCurrencyId has any value.
        /// </summary>
        public bool IsForeignPurchase
        {
            get { return ForeignCurrencyId.HasValue; }
        }

        #endregion

        /// <summary>
        /// Sums each line's local-currency amount; with no lines the result is 0.
        /// </summary>
        protected override decimal GetAmount()
        {
            decimal amount = new decimal();
            foreach (IReceiveItemEventLine line in _lineCollectionFacet.Lines)
            {
                amount += line.Amount.ValueInLocalCurrency;
            }
            return amount;
        }


        /// <summary>
        /// A line with no foreign amount counts as zero: lines of 30, null and 20 give 50.
        /// </summary>
        protected override decimal GetAmountForeign()
        {
            decimal amount = new decimal();
            foreach (IReceiveItemEventLine line in _lineCollectionFacet.Lines)
            {
                amount += line.AmountForeign ?? 0;
            }
            return amount;
        }
    }
}
