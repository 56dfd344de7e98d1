/*
 * Concrete schedule manager for single-event schedules. It takes all lookup logic unchanged from
 * ScheduleManager and just passes the unit of work on.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public class SingleEventScheduleManager : ScheduleManager<ISAPISingleEventSchedule, SingleEventSchedule>, ISingleEventScheduleManager
	{
		public SingleEventScheduleManager(IUnitOfWork dc) : base(dc)
		{
		}
	}
}
