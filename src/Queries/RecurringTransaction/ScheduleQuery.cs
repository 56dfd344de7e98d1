/*
 * Filters schedules: two criteria compare a named field with a value, and two test a periodic
 * schedule's actions for a user or an action type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction {
    public class ScheduleQuery : Query<Entities.Schedule, ISAPISchedule, IScheduleCriterion>, IScheduleQuery {
        public ScheduleQuery() { }
        public ScheduleQuery(ScheduleQuery query) : base(query) { }
    }

    public class ScheduleDueCriterion : FieldAccessCriterion<DateTime>, IScheduleCriterion {
        /// <summary>
        /// Includes schedules due exactly at the given time, since NextDue is compared with
        /// less-than-or-equal.
        /// </summary>
        public ScheduleDueCriterion(DateTime value) : base("NextDue", ExpressionType.LessThanOrEqual, value) { }
    }

    public class ScheduleFrequencyNotCriterion : FieldAccessCriterion<short>, IScheduleCriterion {
        /// <summary>
        /// Excludes only schedules whose Frequency equals the given value.
        /// </summary>
        public ScheduleFrequencyNotCriterion(short value) : base("Frequency", ExpressionType.NotEqual, value) { }
    }

    public class ScheduleActionUserCriterion : InvocationCriterion<PeriodicSchedule>, IScheduleCriterion {
        public ScheduleActionUserCriterion(int userId) {
            // A schedule matches when at least one of its actions belongs to userId.
            _expression = periodicSchedule => periodicSchedule.ScheduleAction.Any(sa => sa.Action.UserId == userId);
        }
    }

    public class ScheduleActionTypeCriterion : InvocationCriterion<PeriodicSchedule>, IScheduleCriterion {
        public ScheduleActionTypeCriterion(IList<int> actionTypes) {
            // An empty list matches no schedule, and changes made to the captured list after
            // construction still show in the filter.
            _expression = periodicSchedule => periodicSchedule.ScheduleAction.Any(sa => actionTypes.ToArray().Contains(sa.Action.Type));
        }
    }
}
