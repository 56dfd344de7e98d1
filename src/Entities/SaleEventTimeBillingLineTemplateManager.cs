/*
 * Manager for sale-event time-billing line templates that adds no members of its own, so all its
 * behaviour comes from the generic base class.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventTimeBillingLineTemplateManager
    : BusinessLineTemplateManager<ISAPISaleEventTimeBillingLineTemplate, SaleEventTimeBillingLineTemplate>, ISaleEventTimeBillingLineTemplateManager
    {
        public SaleEventTimeBillingLineTemplateManager(IUnitOfWork dc) : base(dc)
        {
        }
    }
}
