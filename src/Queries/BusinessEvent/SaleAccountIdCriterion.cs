namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion used for Sale query. ie. ( Sale.AccountId == 1 ) OR any SaleLines( SaleLine.AccountId == 1 )
    /// </summary>
    public class SaleAccountIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleAccountIdCriterion(int accountId)
        {
            // A sale matches when its header account or any one of its lines uses the account; a
            // sale with no lines is tested on the header only.
            _expression = s => (s.AccountId == accountId) ||
                                (s.BusinessEventLine.Any(sl => sl.AccountId == accountId));
        }
    }
}
