/*
 * Declares creation of time billing task registers, including a GetNewItem that builds one for a
 * given year and time billing task id.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.TimeBilling;
    
    
    public interface ITimeBillingTaskRegistersFactory : IAggregateFactory<ISAPITimeBillingTaskRegisters>, IAggregateFactoryBase {
        
        VALNEVIK.Huxley.Services.API.TimeBilling.ISAPITimeBillingTaskRegisters GetNewItem(int year, int timeBillingTaskId);
    }
}
