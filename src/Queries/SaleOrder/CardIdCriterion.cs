/*
 * Matches sale orders whose CardId equals a given id.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class CardIdCriterion : InvocationCriterion<BusinessLayer.Entities.SaleOrder>, ISaleOrderCriterion
    {
        public CardIdCriterion(int id)
        {
            // The lambda captures id, so each instance filters on its own value.
            _expression = c => c.CardId == id;
        }
    }
}
