/*
 * Matches job balance rows whose JobId equals the job id captured when the criterion is built.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobBalance;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobBalance
{
    public class JobBalanceJobIdCriterion : InvocationCriterion<Entities.JobBalance>, IJobBalanceCriterion
    {
        public JobBalanceJobIdCriterion(int jobId)
        {
            _expression = s => s.JobId == jobId;
        }
    }
}
