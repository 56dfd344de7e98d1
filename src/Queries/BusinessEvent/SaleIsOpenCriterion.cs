/*
 * Treats a sale as open while CachedAmount and AppliedAmount differ. Once the two amounts are
 * equal, the sale no longer matches.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class SaleIsOpenCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleIsOpenCriterion()
        {
            _expression = s => s.CachedAmount != s.AppliedAmount;
        }
    }
}
