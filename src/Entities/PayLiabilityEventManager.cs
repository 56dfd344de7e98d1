/*
 * Manages pay liability events. It declares nothing but a constructor, so every behaviour beyond
 * construction is inherited from the business event manager base.
 */
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PayLiabilityEventManager : BusinessEventManager<ISAPIPayLiabilityEvent, PayLiabilityEvent>,
                                            IPayLiabilityEventManager
    {
        public PayLiabilityEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }

    }
}
