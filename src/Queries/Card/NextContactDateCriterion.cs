using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Next Contact Date Criterion - Filters the Cards by the Next Contact Date from the Contact Logs 
    /// </summary>
    public class NextContactDateCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// One qualifying log is enough, even if other logs on the card have later next contact
        /// dates. The comparison is inclusive, so a date equal to the argument matches.
        /// </summary>
        public NextContactDateCriterion(DateTime? nextcontact)
        {
            // Find any Cards that have Contact Log events before or equal to the next contact date passed in,
            // meaning that there is still a next contact date to be done (overdue).
            _expression = c => c.ContactLog.Any(a => a.NextContactDate <= nextcontact);
        }

    }
}
