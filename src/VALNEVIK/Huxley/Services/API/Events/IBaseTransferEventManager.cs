/*
 * Business event manager for any transfer event type that implements ISAPIBaseTransferEvent.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface IBaseTransferEventManager<T> : IBusinessEventManager<T>
        where T : ISAPIBaseTransferEvent
    {
    }
}
