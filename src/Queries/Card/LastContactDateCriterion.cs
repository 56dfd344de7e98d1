using System;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Last Contact Date Criterion - Filters the Cards by the Last Contact Date from the Contact Logs 
    /// </summary>
    public class LastContactDateCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// The Any() check keeps out cards with no contact logs, since All() is true on an empty
        /// set. The comparison is strictly less than.
        /// </summary>
        public LastContactDateCriterion(DateTime? lastcontact)
        {
            // Find any Cards that have Contact Logs, all of which are before the last contact date passed in.
            _expression = c => c.ContactLog.Any() && c.ContactLog.All(cl => cl.ContactDate < lastcontact);
        }

    }
}
