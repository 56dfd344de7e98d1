using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates saved selected items.
    /// </summary>
    public interface ISavedSelectedItemFactory : IAggregateFactory<ISAPISavedSelectedItem> {
    }
}
