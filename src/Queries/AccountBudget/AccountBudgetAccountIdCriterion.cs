/*
 * Filter criterion matching account budgets either by one account id or by membership in a set of
 * ids, stored as the expression the InvocationCriterion base holds.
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
    public class AccountBudgetAccountIdCriterion : InvocationCriterion<Entities.AccountBudget> , IAccountBudgetCriterion
    {
        public AccountBudgetAccountIdCriterion(int accountId)
        {
            _expression = s => s.AccountId == accountId;
        }

        public AccountBudgetAccountIdCriterion(IEnumerable<int> accountIds)
        {
            // An empty id set matches no budget.
            _expression = s => accountIds.Contains(s.AccountId);
        }
    }
}
