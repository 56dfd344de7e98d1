using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates tags.
    /// </summary>
    public interface ITagFactory : IAggregateFactory<ISAPITag> {
    }
}
