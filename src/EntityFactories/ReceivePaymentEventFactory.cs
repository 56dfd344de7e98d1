/*
 * Creates and copies receive-payment events. The static constructor maps the event, its two line
 * kinds and three payment-detail interfaces, and all three detail interfaces resolve to the single
 * PaymentDetailsVO class. GetNewSaleEventLine and GetNewSaleOrderLine hand out blank lines.
 * DuplicateItem builds on the base copy: it zeroes the allocated amount, then appends whatever
 * each original line's CreateDuplicate returns.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.Services.API;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ReceivePaymentEventFactory : AggregateFactory<ISAPIReceivePaymentEvent, ReceivePaymentEvent>, IReceivePaymentEventFactory
    {
        public ReceivePaymentEventFactory(IProductProfile profile) : base(profile)
        {
        }

        static ReceivePaymentEventFactory()
        {
            RegisterType(typeof(IReceivePaymentEvent), typeof(ReceivePaymentEvent));
            RegisterType(typeof(IReceivePaymentToSaleEventLine), typeof(ReceivePaymentToSaleEventLine));
            RegisterType(typeof(IReceivePaymentToSaleOrderLine), typeof(ReceivePaymentToSaleOrderLine));
            // IPaymentDetails, ICardPaymentDetails and IBankPaymentDetails all resolve to
            // PaymentDetailsVO, so card and bank details come from one concrete class.
            RegisterType(typeof(IPaymentDetails), typeof(PaymentDetailsVO));
            RegisterType(typeof(ICardPaymentDetails), typeof(PaymentDetailsVO));
            RegisterType(typeof(IBankPaymentDetails), typeof(PaymentDetailsVO));
        }

        public ISAPIReceivePaymentToSaleEventLine GetNewSaleEventLine()
        {
            return new ReceivePaymentToSaleEventLine();
        }

        public ISAPIReceivePaymentToSaleOrderLine GetNewSaleOrderLine()
        {
            return new ReceivePaymentToSaleOrderLine();
        }

        /// <summary>
        /// The reset runs on the base copy before any lines are appended, so the copy starts with
        /// no allocation while its lines are still being added.
        /// </summary>
        public override ISAPIReceivePaymentEvent DuplicateItem(ISAPIReceivePaymentEvent original)
        {
            var duplicateEvent = base.DuplicateItem(original);
            ResetCachedProperties(duplicateEvent);
            // Cast throws InvalidCastException as soon as it reaches a line that does not
            // implement ISAPIReceivePaymentEventLineBase. An original with no lines leaves the
            // duplicate's Lines exactly as the base copy left them.
            foreach (var line in original.Lines.Cast<ISAPIReceivePaymentEventLineBase>().Select(l => l.CreateDuplicate()))
            {
                duplicateEvent.Lines.Add(line);
            }

            return duplicateEvent;
        }

        /// <summary>
        /// Zeroes AllocatedAmount through its Value property. For example, an original with 250.00
        /// allocated yields a duplicate showing 0.
        /// </summary>
        private void ResetCachedProperties(ISAPIReceivePaymentEvent receivePaymentEvent)
        {
            receivePaymentEvent.AllocatedAmount.Value = decimal.Zero;
        }
    }
}
