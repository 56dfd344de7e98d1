using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    /// <summary>
    /// Manager of purchase events.
    /// </summary>
    public interface IPurchaseEventManager : IBusinessEventManager<ISAPIPurchaseEvent>
    {
    }
}
