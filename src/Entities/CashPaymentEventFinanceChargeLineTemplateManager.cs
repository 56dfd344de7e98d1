/*
 * Manager for cash payment event finance charge line templates, declaring only a constructor that
 * hands the unit of work to BusinessLineTemplateManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    public class CashPaymentEventFinanceChargeLineTemplateManager : BusinessLineTemplateManager<ISAPICashPaymentEventFinanceChargeLineTemplate, CashPaymentEventFinanceChargeLineTemplate>, ICashPaymentEventFinanceChargeLineTemplateManager {
        public CashPaymentEventFinanceChargeLineTemplateManager(IUnitOfWork dc) : base(dc) {
        }
    }
}
