/*
 * Pay refund event manager built on the base transfer event manager, with a duplicate cheque check
 * that takes any base transfer event.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPayRefundEventManager : IBaseTransferEventManager<ISAPIPayRefundEvent>
    {
        bool IsDuplicateChequeExists(ISAPIBaseTransferEvent eventToValidate);
    }
}
