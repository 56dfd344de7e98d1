/*
 * Matches sale quotes whose CardId equals the given id. The explicit base() call runs the
 * parameterless base constructor before the predicate is assigned.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class CardIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public CardIdCriterion(int id)
            : base()
        {
            _expression = c => c.CardId == id;
        }
    }
}
