/*
 * Matches sale quotes whose CardId equals the given card id, which the lambda captures when the
 * criterion is built.
 */
using System.Linq.Expressions;

using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteCardIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SaleQuoteCardIdCriterion(int cardId)
        {
            _expression = s => s.CardId == cardId;
        }
    }
}
