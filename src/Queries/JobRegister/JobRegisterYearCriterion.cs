/*
 * Matches job register rows whose Year equals the given year, whatever their Month.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegisterYearCriterion : InvocationCriterion<Entities.JobRegister>, IJobRegisterCriterion
    {
        public JobRegisterYearCriterion(int year)
        {
            _expression = s => s.Year == year;
        }
    }
}
