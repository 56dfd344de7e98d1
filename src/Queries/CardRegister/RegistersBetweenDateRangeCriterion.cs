/*
 * Matches card register rows whose year and month lie inclusively between a start and an end
 * month, with the MonthsOfYear arguments cast to int and compared with Month. For a range from
 * 2020 month 3 to 2021 month 2, row 2020/12 passes both halves, while row 2021/3 fails the upper
 * bound.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.CardRegister;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.CardRegister
{
    public class RegistersBetweenDateRangeCriterion : InvocationCriterion<Entities.CardRegister>, ICardRegisterCriterion
    {
        public RegistersBetweenDateRangeCriterion(int yearFrom, MonthsOfYear monthFrom, int yearTo, MonthsOfYear monthTo)
        {
            _expression = s => (s.Year > yearFrom || (s.Year == yearFrom && s.Month >= (int)monthFrom)) && (s.Year < yearTo || (s.Year == yearTo && s.Month <= (int)monthTo)) ;
        }
    }
}
