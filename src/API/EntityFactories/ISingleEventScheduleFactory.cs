using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates single event schedules.
    /// </summary>
    public interface ISingleEventScheduleFactory : IAggregateFactory<ISAPISingleEventSchedule> {
    }
}
