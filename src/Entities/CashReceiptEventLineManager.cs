/*
 * Manager for cash receipt event lines; only its constructor is declared, passing the unit of work
 * to BusinessLineManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using VALNEVIK.Huxley.API.Entities;
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Events;


    public class CashReceiptEventLineManager : BusinessLineManager<ISAPICashReceiptEventLine, CashReceiptEventLine>, ICashReceiptEventLineManager {
        public CashReceiptEventLineManager(IUnitOfWork dc)
            : base(dc) {
        }
    }
}
