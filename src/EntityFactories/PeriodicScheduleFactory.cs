/*
 * Supplies periodic schedule entities through the generic aggregate factory. Its only work of its
 * own is registering IPeriodicSchedule against PeriodicSchedule with AggregateFactoryBase.
 */
using VALNEVIK.Huxley.Services.API.Entities;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class PeriodicScheduleFactory : AggregateFactory<ISAPIPeriodicSchedule, PeriodicSchedule>, IPeriodicScheduleFactory
    {
        public PeriodicScheduleFactory(IProductProfile profile) : base(profile)
        {
        }
        
        /// <summary>
        /// As a static constructor this runs once, on first use of the class, so the registration
        /// is in place only after that point.
        /// </summary>
        static PeriodicScheduleFactory()
        {
            AggregateFactoryBase.RegisterType(typeof(IPeriodicSchedule), typeof(PeriodicSchedule));
        }
    }
}
