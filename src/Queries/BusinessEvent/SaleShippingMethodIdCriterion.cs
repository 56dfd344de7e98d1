/*
 * Matches sales whose ShippingMethodId equals the given id, stored as the InvocationCriterion base
 * expression.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class SaleShippingMethodIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleShippingMethodIdCriterion(int shippingMethodId)
        {
            // Exact equality: id 2 keeps only sales shipped by method 2.
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }
}
