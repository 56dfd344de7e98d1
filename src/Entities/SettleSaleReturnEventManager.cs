/*
 * Manages settle sale return events. It declares only a constructor and is not bound to a manager
 * interface.
 */
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SettleSaleReturnEventManager : BusinessEventManager<ISAPISettleSaleReturnEvent, SettleSaleReturnEvent>
    {
        public SettleSaleReturnEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
