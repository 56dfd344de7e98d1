/*
 * Matches budgets for one account, or for any account in a set, whose Amount is non-zero, so
 * zero-amount rows are left out.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.AccountBudget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.AccountBudget
{
    public class AccountBudgetZeroAccountBudgetCriterion : InvocationCriterion<Entities.AccountBudget>, IAccountBudgetCriterion
    {
        public AccountBudgetZeroAccountBudgetCriterion(int accountId)
        {
            _expression = s => s.AccountId == accountId && s.Amount != 0;
        }

        public AccountBudgetZeroAccountBudgetCriterion(IEnumerable<int> accountIds)
        {
            // An empty id set matches no budget.
            _expression = s => accountIds.Contains(s.AccountId) && s.Amount != 0;
        }
    }
}
