/*
 * Manager for cash receipt event line templates; only its constructor is declared, passing the
 * unit of work to BusinessLineTemplateManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    public class CashReceiptEventLineTemplateManager : BusinessLineTemplateManager<ISAPICashReceiptEventLineTemplate, CashReceiptEventLineTemplate>, ICashReceiptEventLineTemplateManager {
        public CashReceiptEventLineTemplateManager(IUnitOfWork dc) : base(dc) {
        }
    }
}
