/*
 * Declares user creation by username. The asSystemUser flag is optional and defaults to false when
 * omitted.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    
    public interface IUserFactory : IAggregateFactory<ISAPIUser>, IAggregateFactoryBase {
        
        ISAPIUser GetNewItem(string username, bool asSystemUser = false);
    }
}
