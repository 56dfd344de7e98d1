/*
 * Query over single-event schedules, filtered by single-event schedule criteria.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction {
    public class SingleEventScheduleQuery : Query<SingleEventSchedule, ISAPISingleEventSchedule, ISingleEventScheduleCriterion> {
        public SingleEventScheduleQuery() { }
        /// <summary>
        /// Builds a single-event query from an existing general ScheduleQuery by handing it to the
        /// base constructor.
        /// </summary>
        public SingleEventScheduleQuery(ScheduleQuery query) : base(query) { }
    }
}
