/*
 * Creates sub-periodic schedules through the AggregateFactory base. The static constructor only
 * maps ISubPeriodicSchedule to SubPeriodicSchedule, and the runtime runs it once before the
 * factory is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SubPeriodicScheduleFactory : AggregateFactory<ISAPISubPeriodicSchedule, SubPeriodicSchedule>, ISubPeriodicScheduleFactory
    {
        public SubPeriodicScheduleFactory(IProductProfile profile) : base(profile)
        {
        }
        static SubPeriodicScheduleFactory()
        {
            RegisterType(typeof(ISubPeriodicSchedule), typeof(SubPeriodicSchedule));
        }
    }
}
