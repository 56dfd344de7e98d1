/*
 * Filters purchase quotes by ShippingMethodId, although the class is declared in the PurchaseOrder
 * namespace.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    public class PurchaseQuoteShippingMethodIdCriterion : InvocationCriterion<Entities.PurchaseQuote>, IPurchaseQuoteCriterion
    {
        public PurchaseQuoteShippingMethodIdCriterion(int shippingMethodId)
        {
            // The predicate matches only quotes whose ShippingMethodId equals the given id
            // exactly.
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }
}
