using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// PeriodicSchedule Manager base class.
    /// </summary>
    public class PeriodicScheduleManager : ScheduleManager<ISAPIPeriodicSchedule,PeriodicSchedule>, IPeriodicScheduleManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dc">A unit of work.</param>
        public PeriodicScheduleManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }
}
