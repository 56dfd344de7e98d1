/*
 * Declares schedule creation, adding GetNewSchedule to the inherited aggregate factory methods.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    
    public interface IScheduleFactory : IAggregateFactory<ISAPISchedule>, IAggregateFactoryBase {
        
        ISAPISchedule GetNewSchedule();
    }
}
