/*
 * Matches a card whose CardIdentifier equals the given identifier, which the lambda stored in
 * _expression captures at construction.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class CardIdentifierCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public CardIdentifierCriterion(string identifier)
        {
            _expression = c => c.CardIdentifier == identifier;
        }
    }
}
