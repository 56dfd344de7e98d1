/*
 * Pay bill event manager built on the business event manager base, with a duplicate cheque check
 * that takes any base transfer event.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPayBillEventManager: IBusinessEventManager<ISAPIPayBillEvent>
    {
        bool IsDuplicateChequeExists(ISAPIBaseTransferEvent eventToValidate);
    }
}
