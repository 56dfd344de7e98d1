/*
 * Matches job register rows whose Month equals the given month number, whatever their Year.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegisterMonthCriterion : InvocationCriterion<Entities.JobRegister>, IJobRegisterCriterion
    {
        public JobRegisterMonthCriterion(int month)
        {
            _expression = s => s.Month == month;
        }
    }
}
