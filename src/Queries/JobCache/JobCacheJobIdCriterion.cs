/*
 * Matches job cache rows whose JobId equals the job id captured when the criterion is built.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobCache;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobCache
{
    public class JobCacheJobIdCriterion : InvocationCriterion<Entities.JobCache>, IJobCacheCriterion
    {
        public JobCacheJobIdCriterion(int jobId)
        {
            _expression = s => s.JobId == jobId;
        }
    }
}
