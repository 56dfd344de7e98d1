namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to determine whether the Purchase is closed. 
    /// Eg, an unpaid purchase has CachedAmount = 0, and AppliedAmount = 0, Suite21 software considers this to be in a closed state
    /// and these are excluded from certain queries.
    /// </summary>
    public class PurchaseIsClosedCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseIsClosedCriterion()
        {
            // Exact equality: an unpaid purchase with both amounts 0 counts as closed, and so does
            // one paid in full.
            _expression = p => p.CachedAmount == p.AppliedAmount;
        }
    }
}
