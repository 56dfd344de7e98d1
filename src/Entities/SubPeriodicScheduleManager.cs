/*
 * Concrete schedule manager for sub-periodic schedules. It takes all lookup logic unchanged from
 * ScheduleManager and just passes the unit of work on.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SubPeriodicScheduleManager : ScheduleManager<ISAPISubPeriodicSchedule, SubPeriodicSchedule>, ISubPeriodicScheduleManager
    {
		public SubPeriodicScheduleManager(IUnitOfWork dc) : base(dc)
		{
		}
	}
}
