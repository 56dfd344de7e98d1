/*
 * Matches budgets whose year and month fall inclusively between two year/month points; from year 1
 * month 11 to year 2 month 2, months 11 to 12 and 1 to 2 pass, while year 1 month 10 fails.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.AccountBudget;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget
{
    public class AccountBudgetsBetweenDateRangeCriterion : InvocationCriterion<Entities.AccountBudget>, IAccountBudgetCriterion
    {
        public AccountBudgetsBetweenDateRangeCriterion(int yearFrom, int monthFrom, int yearTo, int monthTo)
        {
            _expression = s => (s.Year > yearFrom || (s.Year == yearFrom && s.Month >= monthFrom))
                                && (s.Year < yearTo || (s.Year == yearTo && s.Month <= monthTo));
        }
    }
}
