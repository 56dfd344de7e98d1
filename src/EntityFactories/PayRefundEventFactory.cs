/*
 * Creates and duplicates refund-payment events whose lines are refund-for-sale lines, after the
 * static constructor registers both interfaces with AggregateFactoryBase. A duplicate is the
 * base's copy of the event with its allocated amount set to zero and a CreateDuplicate copy of
 * each original line appended.
 */
using System.Linq;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PayRefundEventFactory : AggregateFactory<ISAPIPayRefundEvent, Entities.PayRefundEvent>, IPayRefundEventFactory
    {
        public PayRefundEventFactory(IProductProfile profile) : base(profile)
        {
        }

        static PayRefundEventFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IPayRefundEvent), typeof(Entities.PayRefundEvent));
            AggregateFactoryBase.RegisterType(typeof(IPayRefundForSaleEventLine), typeof(Entities.PayRefundForSaleEventLine));
        }

        public override ISAPIPayRefundEvent DuplicateItem(ISAPIPayRefundEvent original)
        {
            var duplicateEvent = base.DuplicateItem(original);
            ResetCachedProperties(duplicateEvent);
            // Each original line must be an ISAPIPayRefundForSaleEventLine or Cast throws when the
            // loop reaches it; copies go in the original order.
            foreach (var line in original.Lines.Cast<ISAPIPayRefundForSaleEventLine>().Select(l => l.CreateDuplicate()))
            {
                duplicateEvent.Lines.Add(line);
            }
            return duplicateEvent;
        }

        private void ResetCachedProperties(ISAPIPayRefundEvent duplicateEvent)
        {
            // A refund copied with 80 allocated starts with 0 allocated.
            duplicateEvent.AllocatedAmount.Value = 0;
        }

        public ISAPIPayRefundForSaleEventLine GetNewLine()
        {
            return new Entities.PayRefundForSaleEventLine() as ISAPIPayRefundForSaleEventLine;
        }

    }
}
