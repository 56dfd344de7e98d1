/*
 * Filters sale orders to those whose ShippingMethodId equals the constructor argument, with the
 * predicate fixed once into the inherited _expression field.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderShippingMethodIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SaleOrderShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }


}
