using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Custom List Criterion - Filters the cards by the Custom List Id
    /// </summary>
    public class CustomListCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Any single CardCustomListValue row whose CustomListValueId equals the argument includes
        /// the card.
        /// </summary>
        public CustomListCriterion(int? customlist)
        {
            // Find any Cards that have an associated CardCustomListValue with the Custom List Id passed in.
            _expression = c => c.CardCustomListValue.Any(clv => clv.CustomListValueId == customlist);
        }

    }
}
