/*
 * Matches a sale quote when any of its lines is a SaleQuoteFinancialLine posted to the given
 * account. The type test runs before the cast, so other kinds of line are skipped rather than
 * cast.
 */
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteAccountIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SaleQuoteAccountIdCriterion(int accountId)
            : base()
        {
            _expression = so => so.SaleQuoteLine.Any(pl => pl is SaleQuoteFinancialLine && ((SaleQuoteFinancialLine)pl).AccountId == accountId);
        }
    }
}
