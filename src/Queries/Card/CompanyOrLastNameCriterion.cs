/*
 * Matches a card whose CompanyName or whose Name equals the given string; an exact match on either
 * field is enough.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    public class CompanyOrLastNameCriterion : InvocationCriterion<Entities.Card>, Services.API.Queries.Card.ICardCriterion
    {
        public CompanyOrLastNameCriterion(string companyOrLastName)
        {
            _expression = c => c.CompanyName==companyOrLastName || c.Name == companyOrLastName;
        }
    }
}
