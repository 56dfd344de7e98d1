/*
 * Represents a bank-deposit cash receipt line that points back to an earlier receive-payment event
 * by its id. The id lives in a nullable mapped column. It can also be set through the private
 * OriginalEvent navigation, which copies the event's RealId into it; both setters raise change
 * notifications and force change detection. ReceivePaymentEventId exposes the same id as a plain
 * int and throws while it is unset. Clone and CreateFromDynamic build new lines, the first through
 * the protected copy constructor and the second from a dynamic object plus a tax transaction.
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
    public class CashReceiptEventBankDepositFromReceivePaymentLine : CashReceiptEventBankDepositLine, ICashReceiptEventBankDepositFromReceivePaymentLine
    {
        /// <summary>
        /// The constructor writes the literal 55 into _Type instead of reading this field, so the
        /// two values must be changed together.
        /// </summary>
        [NonSerialized]
        public static int CashReceiptEventBankDepositFromReceivePaymentLine_TypeId = 55;

        private int? _OriginalEventId;

        [NonSerialized]
        private ReceivePaymentEvent _OriginalEvent;

        /// <summary>
        /// Sets the line type to 55 and starts with no loaded event; the other constructors chain
        /// here, so every instance gets that type.
        /// </summary>
        public CashReceiptEventBankDepositFromReceivePaymentLine()
        {
            _OriginalEvent = null;
            _Type = 55;
        }

        /// <summary>
        /// Keeps the EF Core lazy loader and the load invoker that the OriginalEvent getter calls;
        /// lines built without them skip that step and return the field as it is.
        /// </summary>
        public CashReceiptEventBankDepositFromReceivePaymentLine(ILazyLoader lazyLoader, ILoadInvoker loadInvoker)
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
                // Equal values, null to null included, change nothing and send no notification.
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
        private ReceivePaymentEvent OriginalEvent
        {
            get
            {
                // Loading runs on every read before the field is returned, so the navigation is
                // filled the first time it is used.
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

                    // The id is written through its field, so only the OriginalEvent notification
                    // is raised, not one for OriginalEventId; assigning null clears the id.
                    _OriginalEventId = value == null ? null : ((IEntityServices)value).RealId;
                    ((IEntityServices)this).ForceDetectChanges();
                }
            }
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets _Type to 55 before Copy runs; this
        /// constructor sets no lazy loader or load invoker itself.
        /// </summary>
        protected CashReceiptEventBankDepositFromReceivePaymentLine(CashReceiptEventBankDepositFromReceivePaymentLine other)
            : this()
        {
            Copy(other);
        }

        public override ISAPICashReceiptEventLineBase Clone()
        {
            return new CashReceiptEventBankDepositFromReceivePaymentLine(this);
        }

        public static CashReceiptEventBankDepositFromReceivePaymentLine CreateFromDynamic(dynamic newDynamicObject, TaxTransaction taxTransaction)
        {
            var additional = new CashReceiptEventBankDepositFromReceivePaymentLine();

            // Writes the field directly, with no notification or change detection; a member value
            // that cannot convert to int? makes this cast fail at run time.
            additional._OriginalEventId = (int?)newDynamicObject.OriginalEventId;

            CashReceiptEventLineBase.CreateFromDynamic(additional, newDynamicObject, taxTransaction);

            return additional;
        }

        [MapPropertyFrom("OriginalEventId")]
        public int ReceivePaymentEventId
        {
            get
            {
                // With OriginalEventId null this throws XMustBeSet, and with 42 it returns 42; the
                // setter widens the int and goes through OriginalEventId, so its notifications
                // apply.
                if (OriginalEventId == null)
                {
                    throw new HuxleyApplicationException(ExceptionCodes.XMustBeSet, GetType() + ": ICashReceiptEventBankDepositFromReceivePaymentLine.OriginalEventId Property");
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
