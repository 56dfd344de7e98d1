/*
 * Filters sale orders to those whose CardId equals the id passed to the constructor.
 */
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderCardIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SaleOrderCardIdCriterion(int cardId)
        {
            _expression = s => s.CardId == cardId;
        }
    }


}
