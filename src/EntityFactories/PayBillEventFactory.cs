/*
 * Creates and duplicates bill-payment events together with their two line kinds, purchase-event
 * lines and purchase-order lines. The static constructor registers the event interface and both
 * line interfaces with AggregateFactoryBase. DuplicateItem copies the event through the base,
 * clears its allocated amount, then appends a duplicate of each original line made by that line's
 * own CreateDuplicate.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Entities;


using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PayBillEventFactory : AggregateFactory<ISAPIPayBillEvent, Entities.PayBillEvent>, IPayBillEventFactory
    {
        public PayBillEventFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// Runs once, when this class is first used, so the three pairs are registered only from
        /// then on.
        /// </summary>
        static PayBillEventFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(VALNEVIK.Huxley.API.Entities.IPayBillEvent), typeof(Entities.PayBillEvent));
            AggregateFactoryBase.RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseEventLine), typeof(Entities.PayBillToPurchaseEventLine));
            AggregateFactoryBase.RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.IPayBillToPurchaseOrderLine), typeof(Entities.PayBillToPurchaseOrderLine));
        }
        
        public override ISAPIPayBillEvent DuplicateItem(ISAPIPayBillEvent original)
        {
            var receivePaymentEvent = base.DuplicateItem(original);
            // The allocated total is reset rather than carried over: an original showing 150
            // allocated yields a copy showing 0.
            ResetCachedProperties(receivePaymentEvent);
            // Cast throws InvalidCastException for a line that is not an
            // ISAPIPayBillEventLineBase; Select is lazy, so each line is duplicated as the loop
            // reaches it and added in the original order.
            foreach (var line in original.Lines.Cast<ISAPIPayBillEventLineBase>().Select(l => l.CreateDuplicate()))
            {
                receivePaymentEvent.Lines.Add(line);
            }
            return receivePaymentEvent;
        }
        
        /// <summary>
        /// Writes through AllocatedAmount.Value, so AllocatedAmount must already be set on the
        /// duplicate.
        /// </summary>
        private void ResetCachedProperties(ISAPIPayBillEvent receivePaymentEvent)
        {
            receivePaymentEvent.AllocatedAmount.Value = 0;
        }
        
        public ISAPIPayBillToPurchaseEventLine GetNewEventLine()
        {
            return new Entities.PayBillToPurchaseEventLine() as ISAPIPayBillToPurchaseEventLine;
        }
        
        public ISAPIPayBillToPurchaseOrderLine GetNewOrderLine()
        {
            return new Entities.PayBillToPurchaseOrderLine() as ISAPIPayBillToPurchaseOrderLine;
        }

    }
}
