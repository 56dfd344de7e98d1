/*
 * Matches purchases whose ShippingMethodId equals the given id, stored as the InvocationCriterion
 * base expression.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class PurchaseShippingMethodIdCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseShippingMethodIdCriterion(int shippingMethodId)
        {
            // Exact equality: id 4 keeps only purchases shipped by method 4.
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }
}
