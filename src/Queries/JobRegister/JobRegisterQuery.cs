/*
 * Query type over job registers, their ISAPIJobRegister interface and job register criteria. The
 * second constructor builds one from an existing JobRegisterQuery through the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegisterQuery : Query<Entities.JobRegister, ISAPIJobRegister, IJobRegisterCriterion>, IJobRegisterQuery
    {
        public JobRegisterQuery()
        {}

        public JobRegisterQuery(JobRegisterQuery query)
            : base(query)
        {}
    }
}
