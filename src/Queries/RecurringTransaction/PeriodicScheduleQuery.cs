/*
 * Query type for periodic schedules, tying the business schedule entity to its API schedule
 * interface and to the schedule criterion interface.
 */
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction
{
    public class PeriodicScheduleQuery : Query<VALNEVIK.Huxley.BusinessLayer.Entities.PeriodicSchedule, ISAPIPeriodicSchedule, IPeriodicScheduleCriterion>
    {
        public PeriodicScheduleQuery()
        {
        }

        /// <summary>
        /// Passes an existing ScheduleQuery on to the base Query constructor.
        /// </summary>
        public PeriodicScheduleQuery(ScheduleQuery query)
            : base(query)
        {
        }
    }
}
