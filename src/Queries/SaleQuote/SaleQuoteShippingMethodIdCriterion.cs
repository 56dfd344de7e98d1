/*
 * Matches sale quotes whose ShippingMethodId equals the given id, which the lambda captures when
 * the criterion is built.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteShippingMethodIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SaleQuoteShippingMethodIdCriterion(int shippingMethodId)
        {
            _expression = c => c.ShippingMethodId == shippingMethodId;
        }
    }
}
