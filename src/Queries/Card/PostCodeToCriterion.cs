using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// PostCode To Criterion - Filters the Cards by the Post Code on the Address that is less than to the post code passed in.  Or a Card that has no
    /// post code is valid and should be included in this search criteria.
    /// </summary>
    public class PostCodeToCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// A card with no addresses is included. An address with a null postal code also matches,
        /// because the empty string sorts first. The comparison uses string order, so "3000" is
        /// within a range ending at "400".
        /// </summary>
        public PostCodeToCriterion(string postcode)
        {
            // Find any Cards that have a post code less than the post code passed in or do not contain any Card Address.
            _expression = c => c.CardAddress.Any(a => (a.Address.PostalCode == null ? string.Empty : a.Address.PostalCode).CompareTo(postcode) <= 0) || !c.CardAddress.Any();
        }
    }
}
