/*
 * Binds the shared sale-quote line template manager base to subtotal line templates. It adds no
 * behaviour of its own, so every operation comes from that base.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleQuoteSubTotalLineTemplateManager : SaleQuoteLineTemplateBaseManager<ISAPISaleQuoteSubTotalLineTemplate, SaleQuoteSubTotalLineTemplate>, ISaleQuoteSubTotalLineTemplateManager
    {
        public SaleQuoteSubTotalLineTemplateManager(IUnitOfWork dc) : base(dc) { }
    }
}
