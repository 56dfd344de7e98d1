/*
 * Fixes the generic business line template manager to the sale event freight line template types,
 * adding only a forwarding constructor.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventFreightLineTemplateManager : BusinessLineTemplateManager<ISAPISaleEventFreightLineTemplate, SaleEventFreightLineTemplate>, ISaleEventFreightLineTemplateManager
    {
        public SaleEventFreightLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
