/*
 * Manager for cash receipt event finance charge lines; it declares only a constructor that passes
 * the unit of work to BusinessLineManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using VALNEVIK.Huxley.API.Entities;
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Events;

    public class CashReceiptEventFinanceChargeLineManager : BusinessLineManager<ISAPICashReceiptEventFinanceChargeLine, CashReceiptEventFinanceChargeLine>, ICashReceiptEventFinanceChargeLineManager {
        public CashReceiptEventFinanceChargeLineManager(IUnitOfWork dc) : base(dc) {
        }
    }
}
