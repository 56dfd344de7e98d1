using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Custom List Value Criterion - Filters the cards by the Custom List Value Id
    /// </summary>
    public class CustomListValueCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Any single CardCustomListValue row with this id includes the card. Cards without such
        /// rows are excluded.
        /// </summary>
        public CustomListValueCriterion(int? id)
        {
            // Find any Cards that have an associated CardCustomListValue with the Custom List Value Id passed in.
            _expression = c => c.CardCustomListValue.Any(clv => clv.CustomListValueId == id);
        }

    }
}
