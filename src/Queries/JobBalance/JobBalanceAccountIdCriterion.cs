/*
 * Filters job balances by account, using either a single account id or a collection of ids. The
 * collection form matches any row whose AccountId appears in it, so an empty collection matches
 * none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JobBalance;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JobBalance
{
    public class JobBalanceAccountIdCriterion : InvocationCriterion<Entities.JobBalance>, IJobBalanceCriterion
    {
        public JobBalanceAccountIdCriterion(int accountId)
        {
            _expression = s => s.AccountId == accountId;
        }

        public JobBalanceAccountIdCriterion(IEnumerable<int> accountIds)
        {
        	_expression = s => accountIds.Contains(s.AccountId);
        }
    }
}
