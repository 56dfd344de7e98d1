/*
 * Binds the shared sale-quote line template manager base to time-billing line templates. It adds
 * no behaviour of its own beyond that base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleQuoteTimeBillingLineTemplateManager : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteTimeBillingLineTemplate, SaleQuoteTimeBillingLineTemplate>, ISaleQuoteTimeBillingLineTemplateManager
    {
        public SaleQuoteTimeBillingLineTemplateManager(IUnitOfWork dc) : base(dc) { }
    }
}
