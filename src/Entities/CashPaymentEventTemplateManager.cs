/*
 * Manager for cash payment event templates; it declares only a constructor that passes the unit of
 * work to BusinessEventTemplateManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Templates;


    public class CashPaymentEventTemplateManager : BusinessEventTemplateManager<ISAPICashPaymentEventTemplate, CashPaymentEventTemplate>, ICashPaymentEventTemplateManager {
        public CashPaymentEventTemplateManager(IUnitOfWork dc)
            : base(dc) {
        }
    }
}
