namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to filter the Sale objects on ReferralSourceId property.
    /// </summary>
    public class SaleReferralSourceIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleReferralSourceIdCriterion(int referralSourceId)
        {
            // Sales whose referral source differs from the given id, or is missing, are not
            // returned.
            _expression = c => c.ReferralSourceId == referralSourceId;
        }
    }
}
