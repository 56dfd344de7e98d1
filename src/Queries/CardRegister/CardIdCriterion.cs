/*
 * Matches card register rows whose CardId equals the id that the lambda captures at construction.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CardRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CardRegister
{
    public class CardIdCriterion : InvocationCriterion<Entities.CardRegister>, ICardRegisterCriterion
    {
        public CardIdCriterion(int cardId)
        {
            _expression = s => s.CardId == cardId;
        }
    }
}
