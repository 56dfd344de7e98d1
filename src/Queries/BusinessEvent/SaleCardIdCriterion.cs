/*
 * Two card id criteria, one for sales and one for purchases, each storing an exact CardId
 * comparison as its base expression.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class SaleCardIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleCardIdCriterion(int id)
        {
            _expression = c => c.CardId == id;
        }
    }

    /// <summary>
    /// The purchase variant implements IPurchaseEventCriterion, so it fits PurchaseEventQuery
    /// rather than sale queries.
    /// </summary>
    public class PurchaseCardIdCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseCardIdCriterion(int id)
        {
            _expression = c => c.CardId == id;
        }
    }
}
