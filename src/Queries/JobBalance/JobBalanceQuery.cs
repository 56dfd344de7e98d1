/*
 * Query type over job balances, their ISAPIJobBalance interface and job balance criteria. The
 * second constructor starts from an existing JobBalanceQuery through the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobBalance;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobBalance
{
    public class JobBalanceQuery : Query<Entities.JobBalance, ISAPIJobBalance, IJobBalanceCriterion>, IJobBalanceQuery
    {
        public JobBalanceQuery()
        {}

        public JobBalanceQuery(JobBalanceQuery query)
            : base(query)
        {}
    }
}
