/*
 * Wraps any caller-built predicate over journal transactions as a journal transaction criterion,
 * so ad hoc filters can be used wherever IJournalTransactionCriterion is accepted.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    public class JournalTransactionCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        /// <summary>
        /// The expression is stored unchanged, with no null check or rewriting.
        /// </summary>
        public JournalTransactionCriterion(Expression<Func<Entities.JournalTransaction, bool>> expression)
        {
            _expression = expression;
        }
    }
}
