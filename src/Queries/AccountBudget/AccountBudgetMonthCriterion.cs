/*
 * Filter criterion that sets the base class's expression to match account budgets whose Month
 * equals the given value exactly.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.AccountBudget;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;



namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget
{
    public class AccountBudgetMonthCriterion:InvocationCriterion<Entities.AccountBudget>, IAccountBudgetCriterion
    {
        public AccountBudgetMonthCriterion(int month)
        {
            _expression = s => s.Month == month;
        }
    }
}
