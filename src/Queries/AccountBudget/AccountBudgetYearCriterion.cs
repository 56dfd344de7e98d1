/*
 * Filter criterion that sets the base class's expression to match account budgets whose Year
 * equals the given value exactly.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.AccountBudget;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget
{
    public class AccountBudgetYearCriterion : InvocationCriterion<Entities.AccountBudget>, IAccountBudgetCriterion
    {
        public AccountBudgetYearCriterion(int year)
        {
            _expression = s => s.Year == year;
        }
    }
}
