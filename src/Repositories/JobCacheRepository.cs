/*
 * Looks up job cache entries by running criterion-based queries over all items from the base
 * repository. GetItemByJobId builds a job ID query and returns the first match.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.JobCache;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class JobCacheRepository : Repository<ISAPIJobCache>, IJobCacheRepository
    {
        public JobCacheRepository(IProductProfile profile) : base(profile)
        {
        }

        public IEnumerable<ISAPIJobCache> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIJobCache> query)
        {
            // DoQuery receives the full item set from GetAllItems and is responsible for the
            // filtering.
            return query.DoQuery(GetAllItems(ds));
        }

        public ISAPIJobCache GetItemByJobId(IDataSession ds, int jobId)
        {
            var query = new JobCacheQuery();
            query.Add(new JobCacheJobIdCriterion(jobId));
            // FirstOrDefault returns null when no entry has the job ID and takes the first entry
            // when several match. The session must be an IUnitOfWork, or the cast throws.
            return GetItems((IUnitOfWork)ds, query).FirstOrDefault();
        }
    }
}
