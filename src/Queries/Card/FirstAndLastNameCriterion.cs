/*
 * Matches a card whose Name2 equals firstName and whose Name equals lastName.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class FirstAndLastNameCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public FirstAndLastNameCriterion(string firstName, string lastName)
        {
            // Both comparisons must hold, so a card with the right last name but another first
            // name is excluded.
            _expression = c => c.Name2 == firstName && c.Name == lastName;
        }
    }
}
