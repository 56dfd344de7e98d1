/*
 * An event manager contract typed to ISAPIGeneralAccountingEvent, with no members of its own.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGeneralAccountingEventManager : IBusinessEventManager<ISAPIGeneralAccountingEvent>
    {
    }
}
