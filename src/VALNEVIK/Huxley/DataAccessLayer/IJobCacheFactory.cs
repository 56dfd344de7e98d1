/*
 * Aggregate factory for ISAPIJobCache entities, adding no members of its own.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.DataAccessLayer
{
    public interface IJobCacheFactory : IAggregateFactory<ISAPIJobCache>
    {
    }
}
