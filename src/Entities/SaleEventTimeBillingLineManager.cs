/*
 * Fixes the generic business line manager to the sale event time billing line types; only a
 * constructor forwarding the unit of work is added.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;


namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventTimeBillingLineManager : BusinessLineManager<ISAPISaleEventTimeBillingLine, SaleEventTimeBillingLine>, ISaleEventTimeBillingLineManager
    {
        public SaleEventTimeBillingLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
