/*
 * Matches registers whose year and month lie inclusively between two year/month points, comparing
 * year first and month only within the boundary years; a start later than the end matches nothing.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.AccountRegister;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;


namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountRegister
{
    public class RegistersBetweenDateRangeCriterion : InvocationCriterion<Entities.AccountRegister>, IAccountRegisterCriterion
    {
        public RegistersBetweenDateRangeCriterion(int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            _expression = s => (s.Year > yearFrom || (s.Year == yearFrom && s.Month >= monthFrom))
                                && (s.Year < yearTo || (s.Year == yearTo && s.Month <= monthTo));
        }
    }
}
