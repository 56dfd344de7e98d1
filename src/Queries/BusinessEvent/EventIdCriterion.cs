/*
 * Matches business events by an exact EventId string.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class EventIdCriterion : InvocationCriterion<BusinessEvent>, IBusinessEventCriterion
    {
        public EventIdCriterion(string eventId)
        {
            // Plain equality with no trimming or case folding, so the stored id must match the
            // argument as given.
            _expression = e => e.EventId == eventId;
        }
    }
}
