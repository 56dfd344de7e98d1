using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates sub-periodic schedules.
    /// </summary>
    public interface ISubPeriodicScheduleFactory : IAggregateFactory<ISAPISubPeriodicSchedule> {
    }
}
