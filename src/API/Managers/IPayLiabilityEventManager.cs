/*
 * Pay liability event manager built on the base transfer event manager, with an added duplicate
 * cheque check.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPayLiabilityEventManager : IBaseTransferEventManager<ISAPIPayLiabilityEvent>
    {
        /// <summary>
        /// Takes the broader ISAPIBaseTransferEvent rather than ISAPIPayLiabilityEvent.
        /// </summary>
        bool IsDuplicateChequeExists(ISAPIBaseTransferEvent eventToValidate);
    }
}
