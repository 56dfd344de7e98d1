/*
 * Creates single-event schedules through the AggregateFactory base. The static constructor only
 * maps ISingleEventSchedule to SingleEventSchedule, and the runtime runs it once before the
 * factory is first used.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class SingleEventScheduleFactory : AggregateFactory<ISAPISingleEventSchedule, SingleEventSchedule>, ISingleEventScheduleFactory
    {
        public SingleEventScheduleFactory(IProductProfile profile) : base(profile)
        {
        }
        static SingleEventScheduleFactory()
        {
            RegisterType(typeof(ISingleEventSchedule), typeof(SingleEventSchedule));
        }
    }
}
