using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories {
    using VALNEVIK.Huxley.Services.API.Entities;
    
    /// <summary>
    /// Creates tax codes.
    /// </summary>
    public interface ITaxCodeFactory : IAggregateFactory<ISAPITaxCode> {
    }
}
