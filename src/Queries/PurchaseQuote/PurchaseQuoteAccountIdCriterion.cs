/*
 * Selects purchase quotes that post to a given account through their financial lines.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    public class PurchaseQuoteAccountIdCriterion : InvocationCriterion<Entities.PurchaseQuote>,
        IPurchaseQuoteCriterion
    {
        public PurchaseQuoteAccountIdCriterion(int accountId)
        {
            // A quote matches when any of its lines is a PurchaseQuoteFinancialLine with this
            // AccountId; quotes with no financial lines never match.
            _expression = so => so.PurchaseQuoteLine.Any(
                pl => pl is PurchaseQuoteFinancialLine && ((PurchaseQuoteFinancialLine)pl).AccountId == accountId);
        }
    }
}
