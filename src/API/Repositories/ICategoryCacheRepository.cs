/*
 * Adds an existence check over an executable query to the periodic value repository for category
 * caches, keyed by CategoryCacheKey.
 */
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICategoryCacheRepository : IPeriodicValueRepository<ISAPICategoryCache, CategoryCacheKey>
    {
        bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPICategoryCache> query);
    }
}
