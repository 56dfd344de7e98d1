/*
 * Filters sale orders to those whose ReferralSourceId equals the constructor argument, with the
 * predicate fixed once into the inherited _expression field.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderReferralSourceIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SaleOrderReferralSourceIdCriterion(int referralSourceId)
        {
            _expression = c => c.ReferralSourceId == referralSourceId;
        }
    }


}
