/*
 * Fixes the generic business line manager to the sale event item line types, adding only a
 * constructor that forwards the unit of work.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventItemLineManager : BusinessLineManager<ISAPISaleEventItemLine, SaleEventItemLine>, ISaleEventItemLineManager
    {
        public SaleEventItemLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
