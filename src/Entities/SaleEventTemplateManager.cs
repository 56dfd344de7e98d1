/*
 * Fixes the generic business event template manager to the sale event template types, adding only
 * a constructor that forwards the unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventTemplateManager : BusinessEventTemplateManager<ISAPISaleEventTemplate, SaleEventTemplate>,
        ISaleEventTemplateManager
    {
        public SaleEventTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
