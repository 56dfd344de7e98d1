using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of one business event type; the events share the business event storage.
    /// </summary>
    public interface IBusinessEventManager<TInterface> : IBusinessObjectManager<TInterface>
        where TInterface : IBusinessObject
    {
    }
}
