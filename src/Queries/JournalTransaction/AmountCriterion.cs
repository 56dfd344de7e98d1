/*
 * Builds a filter that matches a journal transaction when at least one of its journal lines has an
 * amount that meets a single comparison or falls inside a range. The filter is kept in the
 * inherited _expression field.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    [Obsolete("TO be removed since it is not combined well with other JournalLine sub-queries.")]
    public class AmountCriterion : InvocationCriterion<BusinessLayer.Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public AmountCriterion(decimal amount, ExpressionType compareType)
        {
            // Only three comparison kinds are mapped; ExpressionType.GreaterThan, for example,
            // reaches the final branch and the constructor throws.
            if (compareType == ExpressionType.GreaterThanOrEqual)
            {
                _expression = jt => jt.JournalLine.Any(l => l.Amount >= amount);
            }
            else if (compareType == ExpressionType.LessThanOrEqual)
            {
                _expression = jt => jt.JournalLine.Any(l => l.Amount <= amount);
            }
            else if (compareType == ExpressionType.Equal)
            {
                _expression = jt => jt.JournalLine.Any(l => l.Amount == amount);
            }
            else
                throw new NotImplementedException("Unsupported Expression Type. Only ==, >= and <= is implemented. Feel free to implement the rest."); 
            
        }

        /// <summary>
        /// Both bounds are inclusive and must hold on the same line: with 10 and 50, a transaction
        /// whose lines are 5 and 60 does not match.
        /// </summary>
        public AmountCriterion(decimal amountFrom, decimal amountTo)
        {
            _expression = jt => jt.JournalLine.Any(jtl => jtl.Amount >= amountFrom && jtl.Amount <= amountTo);
        }
        
        
    }
}
