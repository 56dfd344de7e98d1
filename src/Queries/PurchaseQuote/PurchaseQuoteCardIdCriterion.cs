/*
 * Filters purchase quotes by the CardId they are raised against.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    public class PurchaseQuoteCardIdCriterion : InvocationCriterion<Entities.PurchaseQuote>, IPurchaseQuoteCriterion
    {
        public PurchaseQuoteCardIdCriterion(int cardId)
        {
            // The predicate matches only quotes whose CardId equals cardId exactly.
            _expression = p => p.CardId == cardId;
        }
    }
}
