/*
 * Fixes the generic business line template manager to the sale event subtotal line template types,
 * adding only a forwarding constructor.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventSubTotalLineTemplateManager : BusinessLineTemplateManager<ISAPISaleEventSubTotalLineTemplate, SaleEventSubTotalLineTemplate>, ISaleEventSubTotalLineTemplateManager
    {
        public SaleEventSubTotalLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
