/*
 * Matches job register rows whose year and month fall inclusively inside the range. For a range
 * from 2020/11 to 2021/2, row 2021/1 passes both halves, while row 2020/10 fails the lower bound.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister
{
    public class JobRegistersDateRangeCriterion : InvocationCriterion<Entities.JobRegister>, IJobRegisterCriterion
    {
        public JobRegistersDateRangeCriterion(int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            _expression = s => (s.Year > yearFrom || (s.Year == yearFrom && s.Month >= monthFrom)) && (s.Year < yearTo || (s.Year == yearTo && s.Month <= monthTo));
        }
    }
}
