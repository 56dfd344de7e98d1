namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPICategoryCache
    /// </summary>
    public interface ICategoryCacheFactory : IAggregateFactory<ISAPICategoryCache>
    {
        /// <summary>
        /// Gets a new cache record for the given category.
        /// </summary>
        ISAPICategoryCache GetNewItem(int categoryId);
    }
}
