/*
 * Manager for pay superannuation events, typed through the generic business event manager.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface IPaySuperannuationEventManager : IBusinessEventManager<ISAPIPaySuperannuationEvent>
    {
    }
}
