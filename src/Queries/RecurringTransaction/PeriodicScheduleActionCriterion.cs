/*
 * Builds a periodic schedule filter that matches a schedule when at least one of its linked
 * schedule actions has the given action id.
 */
using VALNEVIK.Huxley.Services.API.Queries.RecurringTransaction;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction
{
    public class PeriodicScheduleActionCriterion : InvocationCriterion<Entities.PeriodicSchedule>, IPeriodicScheduleCriterion
    {
        public PeriodicScheduleActionCriterion(int actionId)
        {
            _expression = s => s.ScheduleAction.Any(sa => sa.ActionId == actionId);
        }
    }
}
