/*
 * Models a cash payment line with type code 28 that links to a purchase event. The link is kept as
 * a nullable OriginalEventId column and as a private, lazily loaded PurchaseEvent navigation. The
 * class derives directly from CashPaymentEventLineBase rather than
 * CashPaymentEventElectronicPaymentLine, so 28 is not in that class's type-id list. Unlike the
 * pay-bill and pay-liability lines, it has no Clone override, copy constructor or
 * CreateFromDynamic, and it does not subscribe a property-changed handler.
 */
using System.Xml.Serialization;
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    [Serializable]
    public class CashPaymentEventElectronicPaymentPurchaseEventLine : CashPaymentEventLineBase
    {
        private int? _OriginalEventId;
        /// <summary>
        /// Binary serialization skips this reference, so only the id survives a round trip.
        /// </summary>
        [NonSerialized]
        private PurchaseEvent _PurchaseEvent;

        public CashPaymentEventElectronicPaymentPurchaseEventLine() : base()
        {
            _PurchaseEvent = default(PurchaseEvent);
            this._Type = 28;
        }

        /// <summary>
        /// Chains to this() so type 28 is set before the loaders used by the PurchaseEvent getter
        /// are stored.
        /// </summary>
        public CashPaymentEventElectronicPaymentPurchaseEventLine(Microsoft.EntityFrameworkCore.Infrastructure.ILazyLoader lazyLoader, VALNEVIK.Huxley.Utilities.Context.ILoadInvoker loadInvoker) : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [MappedAttribute()]
        [System.ComponentModel.DataAnnotations.Schema.ColumnAttribute("OriginalEventId")]
        public int? OriginalEventId
        {
            get
            {
                return ((int?)(_OriginalEventId));
            }
            set
            {
                // No notifications are sent when the new id equals the current one.
                if ((_OriginalEventId != value))
                {
                    this.SendPropertyChanging();
                    this._OriginalEventId = value;
                    this.SendPropertyChanged("OriginalEventId");
                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [MappedAttribute()]
        private PurchaseEvent PurchaseEvent
        {
            get
            {
                // The lazy loader fills the field first, then the load invoker receives it; each
                // step is skipped when its loader is null.
                _LazyLoader?.Load(this, nameof(PurchaseEvent));
                _LoadInvoker?.Invoke(_PurchaseEvent);
                return _PurchaseEvent;
            }
            set
            {
                if ((_PurchaseEvent != value))
                {
                    this.SendPropertyChanging();
                    this._PurchaseEvent = value;
                    this.SendPropertyChanged("PurchaseEvent");

                    // The id is taken from the purchase event's RealId and written to the field
                    // directly, so no OriginalEventId notification is sent; null clears it.
                    if (value != null)
                        this._OriginalEventId = ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)value).RealId;
                    else
                        this._OriginalEventId = null;

                    ((VALNEVIK.Huxley.Utilities.Context.IEntityServices)(this)).ForceDetectChanges();
                }
            }
        }

        [System.NonSerialized]
        public static new int CashPaymentEventElectronicPaymentPurchaseEventLine_TypeId = 28;
    }
}
