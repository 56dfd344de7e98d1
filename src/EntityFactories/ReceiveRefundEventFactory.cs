/*
 * Creates and copies receive-refund events whose lines refund purchases. DuplicateItem takes the
 * base copy, zeroes its allocated amount, sets DateOccurred from the original, and appends
 * whatever each original line's CreateDuplicate returns. GetNewLine returns a blank purchase
 * refund line that is not attached to any event.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ReceiveRefundEventFactory : AggregateFactory<ISAPIReceiveRefundEvent, ReceiveRefundEvent>, IReceiveRefundEventFactory
    {
        public ReceiveRefundEventFactory(IProductProfile profile) : base(profile)
        {
        }
        static ReceiveRefundEventFactory()
        {
            RegisterType(typeof(IReceiveRefundEvent), typeof(ReceiveRefundEvent));
            RegisterType(typeof(IReceiveRefundForPurchaseEventLine), typeof(ReceiveRefundForPurchaseEventLine));
        }

        public override ISAPIReceiveRefundEvent DuplicateItem(ISAPIReceiveRefundEvent original)
        {
            var duplicateEvent = base.DuplicateItem(original);
            ResetCachedProperties(duplicateEvent);
            // DateOccurred is assigned from the original after the base copy, so the duplicate
            // carries the original's date.
            duplicateEvent.DateOccurred = original.DateOccurred;
            // Every line must implement ISAPIReceiveRefundForPurchaseEventLine; otherwise Cast
            // throws InvalidCastException when the loop reaches that line.
            foreach (var line in original.Lines.Cast<ISAPIReceiveRefundForPurchaseEventLine>().Select(l => l.CreateDuplicate()))
            {
                duplicateEvent.Lines.Add(line);
            }

            return duplicateEvent;
        }

        /// <summary>
        /// Sets AllocatedAmount.Value to zero, so the copy starts with nothing allocated whatever
        /// the original had.
        /// </summary>
        private void ResetCachedProperties(ISAPIReceiveRefundEvent receivePaymentEvent)
        {
            receivePaymentEvent.AllocatedAmount.Value = decimal.Zero;
        }

        public ISAPIReceiveRefundForPurchaseEventLine GetNewLine()
        {
            return new ReceiveRefundForPurchaseEventLine();
        }
    }
}
