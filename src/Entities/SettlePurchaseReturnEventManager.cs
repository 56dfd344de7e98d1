/*
 * Binds the settle-purchase-return event interface to its entity through the business event
 * manager base, and adds no behaviour of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SettlePurchaseReturnEventManager : BusinessEventManager<ISAPISettlePurchaseReturnEvent, SettlePurchaseReturnEvent> 
    {
        public SettlePurchaseReturnEventManager(IUnitOfWork dc) : base(dc)
        {
        }
    }
}
