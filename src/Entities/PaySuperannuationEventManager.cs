/*
 * Manages superannuation payment events. It declares only a constructor, so every other behaviour
 * is inherited from the business event manager base.
 */
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PaySuperannuationEventManager : BusinessEventManager<ISAPIPaySuperannuationEvent, PaySuperannuationEvent>,
                                                 IPaySuperannuationEventManager
    {
        public PaySuperannuationEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
