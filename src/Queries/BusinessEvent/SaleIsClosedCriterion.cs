namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to determine whether the sale is closed. 
    /// Eg, an unpaid invoice has CachedAmount = 0, and AppliedAmount = 0, Suite21 software considers this to be in a closed state
    /// and these are excluded from certain queries.
    /// </summary>
    public class SaleIsClosedCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleIsClosedCriterion()
        {
            // Closed means the two amounts are equal, so unpaid sales at zero match alongside
            // fully settled ones.
            _expression = s => s.CachedAmount == s.AppliedAmount;    // eg. CachedAmount 0.0 == AppliedAmount 0.0;
        }
    }
}
