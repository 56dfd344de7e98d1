/*
 * Matches business events whose DateOccurred falls within an inclusive from–to range.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class DateOccurredBetweenCriterion : InvocationCriterion<BusinessEvent>, IBusinessEventCriterion
    {
        public DateOccurredBetweenCriterion(DateTime from, DateTime to)
        {
            // Both bounds are inclusive and compare full DateTime values, so from equal to to
            // matches only that exact instant, and from later than to matches nothing.
            _expression = e => e.DateOccurred >= from && e.DateOccurred <= to;
        }
    }
}
