/*
 * Treats a purchase as open while its CachedAmount differs from its AppliedAmount. For example,
 * 100 against 40 matches, but 100 against 100 does not.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class PurchaseIsOpenCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseIsOpenCriterion()
        {
            _expression = p => p.CachedAmount != p.AppliedAmount;
        }
    }
}
