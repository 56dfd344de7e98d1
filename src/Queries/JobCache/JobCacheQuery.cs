/*
 * Query type over job cache entities, their ISAPIJobCache interface and job cache criteria. A
 * second constructor builds one from an existing JobCacheQuery.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobCache;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobCache
{
    public class JobCacheQuery : Query<Entities.JobCache, ISAPIJobCache, IJobCacheCriterion>, IJobCacheQuery
    {
        public JobCacheQuery()
        {}

        public JobCacheQuery(JobCacheQuery query)
            : base(query)
        {}
    }
}
