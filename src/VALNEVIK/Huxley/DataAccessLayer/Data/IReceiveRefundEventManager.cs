/*
 * A business event manager for ISAPIReceiveRefundEvent that adds no members of its own.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface IReceiveRefundEventManager : IBusinessEventManager<ISAPIReceiveRefundEvent>
    {
    }
}
