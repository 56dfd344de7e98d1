/*
 * Creates and copies events that settle a purchase return against purchases and purchase orders.
 * GetNewItem builds the concrete event with a plain new instead of calling the base. DuplicateItem
 * takes the base copy, zeroes its allocated amount, sets its EventId to an empty string, and
 * appends whatever each original line's CreateDuplicate returns. GetNewEventLine and
 * GetNewOrderLine hand out blank lines of the two kinds.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SettlePurchaseReturnEventFactory : AggregateFactory<ISAPISettlePurchaseReturnEvent, SettlePurchaseReturnEvent>, ISettlePurchaseReturnEventFactory
    {
        public SettlePurchaseReturnEventFactory(IProductProfile profile) : base(profile)
        {
        }
        static SettlePurchaseReturnEventFactory()
        {
            RegisterType(typeof(ISettlePurchaseReturnEvent), typeof(SettlePurchaseReturnEvent));
            // The two line interfaces are written with their full namespace,
            // VALNEVIK.Huxley.API.Entities.Lines, because this file does not import that
            // namespace.
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISettlePurchaseReturnToPurchaseEventLine), typeof(SettlePurchaseReturnToPurchaseEventLine));
            RegisterType(typeof(VALNEVIK.Huxley.API.Entities.Lines.ISettlePurchaseReturnToPurchaseOrderLine), typeof(SettlePurchaseReturnToPurchaseOrderLine));
        }

        /// <summary>
        /// Overrides the base and returns a new SettlePurchaseReturnEvent directly.
        /// </summary>
        public override ISAPISettlePurchaseReturnEvent GetNewItem()
        {
            return new SettlePurchaseReturnEvent();
        }
        public override ISAPISettlePurchaseReturnEvent DuplicateItem(ISAPISettlePurchaseReturnEvent original)
        {
            var duplicateEvent = base.DuplicateItem(original);
            ResetCachedProperties(duplicateEvent);
            // EventId is set to string.Empty, so the copy does not keep the original's identifier.
            duplicateEvent.EventId = string.Empty;
            // Cast throws InvalidCastException for any line that does not implement
            // ISAPISettlePurchaseReturnEventLineBase; with no lines in the original, nothing is
            // appended.
            foreach (var line in original.Lines.Cast<ISAPISettlePurchaseReturnEventLineBase>().Select(l => l.CreateDuplicate()))
            {
                duplicateEvent.Lines.Add(line);
            }

            return duplicateEvent;
        }

        private void ResetCachedProperties(ISAPISettlePurchaseReturnEvent receivePaymentEvent)
        {
            receivePaymentEvent.AllocatedAmount.Value = decimal.Zero;
        }
        public ISAPISettlePurchaseReturnToPurchaseEventLine GetNewEventLine()
        {
            return new SettlePurchaseReturnToPurchaseEventLine();
        }

        public ISAPISettlePurchaseReturnToPurchaseOrderLine GetNewOrderLine()
        {
            return new SettlePurchaseReturnToPurchaseOrderLine();
        }
    }
}
