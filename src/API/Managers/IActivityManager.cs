/*
 * Adds a lookup by string identifier to the generic manager for time-billing activities.
 */
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IActivityManager : IBusinessObjectManager<ISAPIActivity>  
    {
        ISAPIActivity GetActivityByIdentifier(string activiytIdentifier);
    }
}
