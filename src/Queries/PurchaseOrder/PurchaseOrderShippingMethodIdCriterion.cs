/*
 * Filters purchase orders by exact ShippingMethodId equality and stores the predicate in the
 * inherited _expression field.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    public class PurchaseOrderShippingMethodIdCriterion : InvocationCriterion<Entities.PurchaseOrder>, IPurchaseOrderCriterion
    {
        public PurchaseOrderShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }
}
