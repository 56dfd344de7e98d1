/*
 * Builds a filter over journal transactions that matches when any of their journal lines points at
 * a given account record. When no account is given, it matches any line with an account set. Each
 * constructor stores its filter in the inherited _expression field.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    [Obsolete("TO be removed since it is not combined well with other JournalLine sub-queries.")]
    public class AccountCriterion : InvocationCriterion<BusinessLayer.Entities.JournalTransaction>, IJournalTransactionCriterion
    {

        public AccountCriterion(int accountId)
        {
            BuildExpression(accountId);
        }

        public AccountCriterion(IAccount account)
        {
            if (account != null)
            {
                BuildExpression(account.Id);
            }
            else
            {
                // A null account widens the filter to transactions with at least one line that has
                // an account, rather than throwing.
                _expression = jt => jt.JournalLine.Any(jtl => jtl.AccountRecordId != null);
            }
        }
        
        private void BuildExpression(int accountId)
        {
            _expression = jt => jt.JournalLine.Any(jtl => jtl.AccountRecordId == accountId);
        }
    }
}
