/*
 * Matches sale quotes whose ReferralSourceId equals the given id, which the lambda captures when
 * the criterion is built.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteReferralSourceIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SaleQuoteReferralSourceIdCriterion(int referralSourceId)
        {
            _expression = c => c.ReferralSourceId == referralSourceId;
        }
    }
}
