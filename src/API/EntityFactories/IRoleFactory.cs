using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates roles.
    /// </summary>
    public interface IRoleFactory : IAggregateFactory<ISAPIRole> {
    }
}
