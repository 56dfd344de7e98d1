/*
 * Represents a bank-deposit cash receipt line tied to an earlier receive-refund event through a
 * nullable OriginalEventId column. That id can be set directly or through the private
 * OriginalEvent navigation, which takes the event's RealId. Either path raises change
 * notifications and forces change detection. ReceiveRefundEventId gives the id as a plain int and
 * throws while it is unset. Clone copies a line through the protected copy constructor, and
 * CreateFromDynamic builds one from a dynamic object and a tax transaction.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using VALNEVIK.Huxley.Utilities.Context;
    using System.ComponentModel.DataAnnotations.Schema;

    [Serializable]
    public class CashReceiptEventBankDepositFromReceiveRefundLine : CashReceiptEventBankDepositLine, ICashReceiptEventBankDepositFromReceiveRefundLine
    {
        /// <summary>
        /// The constructor assigns the literal 68 to _Type rather than this field, so both must be
        /// kept equal by hand.
        /// </summary>
        [NonSerialized]
        public static int CashReceiptEventBankDepositFromReceiveRefundLine_TypeId = 68;

        private int? _OriginalEventId;

        [NonSerialized]
        private ReceiveRefundEvent _OriginalEvent;

        /// <summary>
        /// Every constructor chains here, so each line starts with type 68 and no event.
        /// </summary>
        public CashReceiptEventBankDepositFromReceiveRefundLine()
        {
            _OriginalEvent = null;
            _Type = 68;
        }

        /// <summary>
        /// The loader and invoker are used only by the OriginalEvent getter; without them that
        /// getter returns the field unchanged.
        /// </summary>
        public CashReceiptEventBankDepositFromReceiveRefundLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
            : this()
        {
            _LazyLoader = lazyLoader;
            _LoadInvoker = loadInvoker;
        }

        [Mapped]
        [Column("OriginalEventId")]
        public int? OriginalEventId
        {
            get => _OriginalEventId;
            set
            {
                // Setting the same value, null included, returns without notifications.
                if (_OriginalEventId != value)
                {
                    SendPropertyChanging();
                    _OriginalEventId = value;
                    SendPropertyChanged("OriginalEventId");
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        [Mapped]
        private ReceiveRefundEvent OriginalEvent
        {
            get
            {
                // Runs on each read, so the first access fills the navigation before it is
                // returned.
                _LazyLoader?.Load(this, "OriginalEvent");
                _LoadInvoker?.Invoke(_OriginalEvent);

                return _OriginalEvent;
            }
            set
            {
                if (_OriginalEvent != value)
                {
                    SendPropertyChanging();
                    _OriginalEvent = value;
                    SendPropertyChanged("OriginalEvent");

                    // Sets the id from the event's RealId, or clears it for null; the id changes
                    // through its field, so only the OriginalEvent notification fires.
                    _OriginalEventId = value == null ? null : ((IEntityServices)value).RealId;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Type 68 is set by the chained constructor before Copy; this constructor attaches no lazy
        /// loader or invoker.
        /// </summary>
        protected CashReceiptEventBankDepositFromReceiveRefundLine(CashReceiptEventBankDepositFromReceiveRefundLine other)
            : this()
        {
            Copy(other);
        }

        public override ISAPICashReceiptEventLineBase Clone()
        {
            return new CashReceiptEventBankDepositFromReceiveRefundLine(this);
        }

        public static CashReceiptEventBankDepositFromReceiveRefundLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
        {
            var additional = new CashReceiptEventBankDepositFromReceiveRefundLine();

            // Assigned straight to the field, bypassing notifications; an unconvertible member
            // value makes the cast throw at run time.
            additional._OriginalEventId = (int?)newDynamicObject.OriginalEventId;

            // The shared line fields are filled after the id, from the same dynamic object.
            CashReceiptEventLineBase.CreateFromDynamic(additional, newDynamicObject, taxTransaction);

            return additional;
        }

        [MapPropertyFrom("OriginalEventId")]
        public int ReceiveRefundEventId
        {
            get
            {
                // An unset id throws XMustBeSet; a stored 7 is returned as 7. The setter routes
                // through OriginalEventId, so equal values raise nothing.
                if (OriginalEventId == null)
                {
                    throw new HuxleyApplicationException(ExceptionCodes.XMustBeSet, GetType() + ": ICashReceiptEventBankDepositFromPayRefundLine.OriginalEventId Property");
                }
                else
                {
                    return OriginalEventId.Value;
                }
            }
            set => OriginalEventId = value;
        }
    }
}
