/*
 * Creates and copies events that settle a sale return against sales and sale orders. GetNewItem
 * constructs the concrete event directly instead of calling the base. DuplicateItem takes the base
 * copy, zeroes its allocated amount, sets EventId to an empty string, and appends whatever each
 * original line's CreateDuplicate returns. Two methods hand out blank sale-event and sale-order
 * lines.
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
    internal class SettleSaleReturnEventFactory : AggregateFactory<ISAPISettleSaleReturnEvent, SettleSaleReturnEvent>, ISettleSaleReturnEventFactory
    {
        public SettleSaleReturnEventFactory(IProductProfile profile) : base(profile)
        {
        }
        static SettleSaleReturnEventFactory()
        {
            RegisterType(typeof(ISettleSaleReturnEvent), typeof(SettleSaleReturnEvent));
            RegisterType(typeof(ISettleSaleReturnToSaleEventLine), typeof(SettleSaleReturnToSaleEventLine));
            RegisterType(typeof(ISettleSaleReturnToSaleOrderLine), typeof(SettleSaleReturnToSaleOrderLine));
        }

        /// <summary>
        /// Overrides the base and returns a new SettleSaleReturnEvent directly.
        /// </summary>
        public override ISAPISettleSaleReturnEvent GetNewItem()
        {
            return new SettleSaleReturnEvent();
        }
        public override ISAPISettleSaleReturnEvent DuplicateItem(ISAPISettleSaleReturnEvent original)
        {
            var duplicateEvent = base.DuplicateItem(original);
            ResetCachedProperties(duplicateEvent);
            // EventId is set to an empty string, so the copy does not keep the original's
            // identifier.
            duplicateEvent.EventId = string.Empty;
            // Cast throws InvalidCastException for any line that does not implement
            // ISAPISettleSaleReturnEventLineBase.
            foreach (var line in original.Lines.Cast<ISAPISettleSaleReturnEventLineBase>().Select(l => l.CreateDuplicate()))
            {
                duplicateEvent.Lines.Add(line);
            }

            return duplicateEvent;
        }

        /// <summary>
        /// Sets AllocatedAmount.Value to zero on the copy; for example, an original allocated 80.00
        /// yields a duplicate at 0.
        /// </summary>
        private void ResetCachedProperties(ISAPISettleSaleReturnEvent duplicateEvent)
        {
            duplicateEvent.AllocatedAmount.Value = decimal.Zero;
        }

        public ISAPISettleSaleReturnToSaleEventLine GetNewSaleEventLine()
        {
            return new SettleSaleReturnToSaleEventLine();
        }

        public ISAPISettleSaleReturnToSaleOrderLine GetNewSaleOrderLine()
        {
            return new SettleSaleReturnToSaleOrderLine();
        }
    }
}
