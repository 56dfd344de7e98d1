/*
 * Makes the deep copy that Clone returns. The protected copy constructor runs the parameterless
 * constructor for defaults, and Copy then overwrites them from the source. Copy copies the base
 * state and builds a new line facet from the source's facet, bound to this instance. It also
 * clones the credit-term value object, the Term and each e-invoice event, while the first-loaded
 * snapshots are shared by reference.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    partial class PurchaseEvent
    {
        protected PurchaseEvent(PurchaseEvent other) : this()
        {
            Copy(other);
        }

        public bool IsForeignPurchase
        {
            get { return !string.IsNullOrWhiteSpace(ForeignCurrencyCode); }
        }

        private TermVO CreditTermsInternal
        {
            // Built from Term on first read and cached. The setter lets Copy install a cloned
            // value object.
            get { return _termVO ?? (_termVO = Term.CreateValueObject()); }
            set { _termVO = value; }
        }

        public ISAPIPurchaseEvent Clone()
        {
            return new PurchaseEvent(this);
        }

        protected void Copy(PurchaseEvent other)
        {
            base.Copy(other);

            _lineCollectionFacet = new LineCollectionFacet<IPurchaseEventLineBase, ISAPIPurchaseEventLineBase, PurchaseEventLineBase>(other._lineCollectionFacet, this,
                                                                                                                                    () => BusinessEventLine,
                                                                                                                                    () => DirtyPropertyNames);
            CreditTermsInternal = other.CreditTermsInternal.Clone();
            // Assigned through the Term setter, which adds this event to the cloned Term's
            // collection and sets TermsId from that Term's RealId.
            Term = other.Term.Clone();
            CopyEInvoiceEvents(other);
            // Also copy read-only (non-cloned) cached property(s)
            _firstLoadedAmount = other._firstLoadedAmount;
            _firstLoadedAmountForeign = other._firstLoadedAmountForeign;
            FirstLoadedCategoryId = other.FirstLoadedCategoryId;
            _firstLoadedTaxAmount = other._firstLoadedTaxAmount;
            _firstLoadedTaxAmountForeign = other._firstLoadedTaxAmountForeign;
            _firstLoadedInclusiveAmount = other._firstLoadedInclusiveAmount;
            FirstLoadedFreightAmount = other.FirstLoadedFreightAmount;
            FirstLoadedEventId = other.FirstLoadedEventId;
            FirstLoadedCurrencyId = other.FirstLoadedCurrencyId;
        }

        private void CopyEInvoiceEvents(PurchaseEvent other)
        {
            // Each source e-invoice event is cloned, so the copy and the source do not share these
            // entities.
            foreach (var eInvoiceEvent in other.EInvoiceEvent)
            {
                EInvoiceEvent.Add(eInvoiceEvent.Clone());
            }
        }
    }
}
