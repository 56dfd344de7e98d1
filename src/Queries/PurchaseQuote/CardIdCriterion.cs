/*
 * Filters purchase quotes by exact CardId equality.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    /// <summary>
    /// Its predicate matches the one in PurchaseQuoteCardIdCriterion.
    /// </summary>
    public class CardIdCriterion : InvocationCriterion<Entities.PurchaseQuote>, IPurchaseQuoteCriterion
    {
        public CardIdCriterion(int id)
        {
            _expression = c => c.CardId == id;
        }
    }
}
