/*
 * Declares creation of user preferences, with GetNewItem building a preferences object for a given
 * user id.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.Services.API.Entities;
    
    
    public interface IUserPreferencesFactory : IAggregateFactory<ISAPIUserPreferences>, IAggregateFactoryBase {
        
        ISAPIUserPreferences GetNewItem(int userId);
    }
}
