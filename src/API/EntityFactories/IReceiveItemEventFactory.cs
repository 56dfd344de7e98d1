/*
 * Declares creation of receive item events, plus a parameterless builder for their lines, whose
 * type comes from the core line entities.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    public interface IReceiveItemEventFactory : IAggregateFactory<ISAPIReceiveItemEvent>, IAggregateFactoryBase {
        IReceiveItemEventLine GetNewReceiveItemEventLine();
    }
}
