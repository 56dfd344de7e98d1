/*
 * Matches job register rows whose JobId equals the job id, which the lambda captures at
 * construction.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegisterJobIdCriterion : InvocationCriterion<Entities.JobRegister>, IJobRegisterCriterion
    {
        public JobRegisterJobIdCriterion(int jobId)
        {
            _expression = s => s.JobId == jobId;
        }
    }
}
