/*
 * Matches purchases linked to an account on either the purchase header or any of its event lines.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion used for Purchase query. ie. ( Purchase.AccountId == 1 ) OR any PurchaseLines( PurchaseLine.AccountId == 1 )
    /// </summary>
    public class PurchaseAccountIdCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseAccountIdCriterion(int accountId)
        {
            // Example: header account 5 with lines on accounts 1 and 7 matches id 1 through a line
            // and id 5 through the header; a purchase with no lines can match only on the header.
            _expression = p => (p.AccountId == accountId) ||
                                (p.BusinessEventLine.Any(pl => pl.AccountId == accountId));
        }
    }
}
