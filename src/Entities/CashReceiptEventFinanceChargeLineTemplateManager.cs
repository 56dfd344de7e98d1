/*
 * Manager for cash receipt event finance charge line templates, declaring only a constructor that
 * hands the unit of work to BusinessLineTemplateManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Events;

    public class CashReceiptEventFinanceChargeLineTemplateManager :
        BusinessLineTemplateManager<ISAPICashReceiptEventFinanceChargeLineTemplate, CashReceiptEventFinanceChargeLineTemplate>,
        ICashReceiptEventFinanceChargeLineTemplateManager {
        public CashReceiptEventFinanceChargeLineTemplateManager(IUnitOfWork dc) : base(dc) {
        }
    }
}
