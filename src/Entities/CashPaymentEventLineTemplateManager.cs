/*
 * Manager for cash payment event line templates; only its constructor is declared, passing the
 * unit of work to BusinessLineTemplateManager.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using API.Managers;
    using Core;
    using VALNEVIK.Huxley.Services.API.Templates;

    public class CashPaymentEventLineTemplateManager : BusinessLineTemplateManager<ISAPICashPaymentEventLineTemplate, CashPaymentEventLineTemplate>, ICashPaymentEventLineTemplateManager
    {
        public CashPaymentEventLineTemplateManager(IUnitOfWork dc) : base(dc)
        {
        }
    }
}
