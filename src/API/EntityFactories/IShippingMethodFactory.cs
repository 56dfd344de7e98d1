using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates shipping methods.
    /// </summary>
    public interface IShippingMethodFactory : IAggregateFactory<ISAPIShippingMethod> {
    }
}
