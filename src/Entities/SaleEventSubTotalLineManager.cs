/*
 * Fixes the generic business line manager to the sale event subtotal line types; only a
 * constructor forwarding the unit of work is added.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventSubTotalLineManager : BusinessLineManager<ISAPISaleEventSubTotalLine, SaleEventSubTotalLine>, ISaleEventSubTotalLineManager
    {
        public SaleEventSubTotalLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
