using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Sales Person Criterion - Filters the cards by the Sales Person Id from the Customer Selling Details.
    /// </summary>
    /// <remarks>
    /// If this criterion is specified the query will return Cards that are assigned to the sales person only..
    /// If there is no CustomerSellingDetails related to a Card, the Card will be left out of the results.
    /// </remarks>
    public class SalesPersonCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Any one selling detail with this sales person id is enough to include the card. Cards
        /// with several selling details can match through any of them.
        /// </summary>
        public SalesPersonCriterion(int? salesPersonId)
        {
            // Find any Cards that have an associated customer selling details equal to the sales person id passed in.
            _expression = c => c.CustomerSellingDetails.Any(csd => csd.SalesPersonId == salesPersonId);
        }

    }
}
