/*
 * Declares a cash payment transfer event manager that adds a check for whether an event's cheque
 * duplicates an existing one.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventManager : IBaseTransferEventManager<ISAPICashPaymentEvent>
    {
        bool IsDuplicateChequeExists(ISAPIBaseTransferEvent eventToValidate);
    }
}
