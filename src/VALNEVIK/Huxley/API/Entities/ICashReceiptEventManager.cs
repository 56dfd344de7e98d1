/*
 * An event manager contract typed to ISAPICashReceiptEvent, with no members of its own.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventManager : IBusinessEventManager<ISAPICashReceiptEvent>
    {
    }
}
