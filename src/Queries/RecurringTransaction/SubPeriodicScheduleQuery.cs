/*
 * Defines a due-date criterion for sub-periodic schedules and a query type over them whose
 * constructors only forward to the base Query.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction
{
    public class SubPeriodicScheduleDueCriterion : InvocationCriterion<SubPeriodicSchedule>, IScheduleCriterion
    {
        public SubPeriodicScheduleDueCriterion(DateTime value)
        {
            // A schedule is due when either due date has passed, or when it has no sub-period date
            // and is within SubPeriod days of NextDue. For example, NextDue on the 10th with
            // SubPeriod 3 is due from the 7th.
            _expression = (SubPeriodicSchedule s) => (s.NextDue <= value || s.SubPeriodNextDue <= value || (s.NextDue.AddDays(s.SubPeriod * -1) <= value && s.SubPeriodNextDue == null));
        }
    }

    public class SubPeriodicScheduleQuery : Query<Entities.SubPeriodicSchedule, ISAPISubPeriodicSchedule, ISubPeriodicScheduleCriterion>
    {

        public SubPeriodicScheduleQuery() : base()
        {

        }

        public SubPeriodicScheduleQuery(ScheduleQuery query) : base(query)
        {

        }
    }
}
