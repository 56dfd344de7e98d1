/*
 * Manages pay refund events on the business event manager base. After the base lookup by id, it
 * replaces a null refund source with a value before returning the event.
 */
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities.Events;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PayRefundEventManager : BusinessEventManager<ISAPIPayRefundEvent, PayRefundEvent>,
                                         IPayRefundEventManager
    {
        public PayRefundEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPIPayRefundEvent GetItemById(int id)
        {
            var paybills = base.GetItemById(id);
            // GetValueOrDefault turns a null RefundSource into the default of its underlying type,
            // so callers reading the returned event see a value rather than null.
            paybills.RefundSource = paybills.RefundSource.GetValueOrDefault();
            return paybills;
        }
    }
}
