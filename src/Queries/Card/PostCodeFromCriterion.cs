using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// PostCode From Criterion - Filters the Cards by the Post Code on the Address that is greater than or equal to the post code passed in
    /// </summary>
    public class PostCodeFromCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// A null postal code is treated as an empty string, which sorts before any nonempty code.
        /// The comparison is a string order, not numeric: "3000" sorts before "400".
        /// </summary>
        public PostCodeFromCriterion(string postcode)
        {
            // Find any Cards that have a post code greater than or equal to the post code passed in.
            _expression = c => c.CardAddress.Any(a => (a.Address.PostalCode == null ? string.Empty : a.Address.PostalCode).CompareTo(postcode) >=  0);
        }

    }
}
