/*
 * Manager for cash payment event lines; only its constructor is declared, passing the unit of work
 * to BusinessLineManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using VALNEVIK.Huxley.API.Entities;
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Events;


    public class CashPaymentEventLineManager : BusinessLineManager<ISAPICashPaymentEventLine, CashPaymentEventLine>, ICashPaymentEventLineManager {
        public CashPaymentEventLineManager(IUnitOfWork dc)
            : base(dc) {
        }
    }
}
