namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using DataAccessLayer.Utilities;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;
    using VALNEVIK.Huxley.Utilities;

    /// <summary>
    /// Criterion to determine whether the discount earned for paying this purchase returns eligible discount value.
    /// (ie. to determine whether to include the discount in payment detail window...)
    /// </summary>
    public class PurchaseDiscountEntitledCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseDiscountEntitledCriterion()
        {
            // Today's date is read when the criterion is built, not when the query runs. A
            // discount date that falls today still qualifies, and the amount must be above zero.
            _expression = s => s.DiscountDate >= DateUtility.TodayForServices().StartOfDay() && s.DiscountAmount.Value > 0m;
        }
    }
}
