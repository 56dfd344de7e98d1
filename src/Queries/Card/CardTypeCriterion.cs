/*
 * Matches cards whose CardType equals the given type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class CardTypeCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public CardTypeCriterion(CardType type)
        {
            // The enum is converted to short once, outside the lambda, so the stored expression
            // compares CardType with a captured short; a type with numeric value 2 matches cards
            // whose CardType is 2.
            var cardTypeInShort = (short)type;

            _expression = c => c.CardType == cardTypeInShort;
        }
    }
}
