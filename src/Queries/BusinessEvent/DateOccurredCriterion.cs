/*
 * Lets a business event query filter by when the event happened: it hands the base class the field
 * name DateOccurred, a comparison kind from ExpressionType such as GreaterThanOrEqual, and the
 * date to compare against.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class DateOccurredCriterion : FieldAccessCriterion<DateTime>, IBusinessEventCriterion
    {
        public DateOccurredCriterion(ExpressionType expressionType, DateTime value)
            : base("DateOccurred", expressionType, value)
        {
        }
    }
}
