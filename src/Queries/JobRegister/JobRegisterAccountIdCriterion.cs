/*
 * Matches job register rows whose AccountId equals the given account id, which the lambda captures
 * at construction.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegisterAccountIdCriterion : InvocationCriterion<Entities.JobRegister>, IJobRegisterCriterion
    {
        public JobRegisterAccountIdCriterion(int accountId)
        {
            _expression = s => s.AccountId == accountId;
        }
    }
}
