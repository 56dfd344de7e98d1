/*
 * Builds a filter on the cached amount of a journal transaction's business event, rather than on
 * its journal line amounts as the other amount filter does. The event must be a transfer event, so
 * transactions with other event types never match. The result is stored in the inherited
 * _expression field.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    public class EventAmountCriterion : InvocationCriterion<BusinessLayer.Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public EventAmountCriterion(decimal amount, ExpressionType compareType)
        {
            // Each branch pairs the amount test with a transfer-event type test, so events of
            // other types fail the filter whatever their amount.
            if (compareType == ExpressionType.GreaterThanOrEqual)
            {
                _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && (((BaseTransferEvent)jt.BusinessEvent).CachedAmount >= amount);
            }
            else if (compareType == ExpressionType.LessThanOrEqual)
            {
                _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && (((BaseTransferEvent)jt.BusinessEvent).CachedAmount <= amount);
            }
            else if (compareType == ExpressionType.Equal)
            {
                _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && (((BaseTransferEvent)jt.BusinessEvent).CachedAmount == amount);
            }
            else
                throw new NotImplementedException("Unsupported Expression Type. Only ==, >= and <= is implemented. Feel free to implement the rest.");
        }

        /// <summary>
        /// Both bounds are inclusive: a range from 100 to 200 matches a cached amount of 100 or 200
        /// but not 200.01.
        /// </summary>
        public EventAmountCriterion(decimal amountFrom, decimal amountTo)
        {
            _expression = jt => (jt.BusinessEvent is BaseTransferEvent) && ((jt.BusinessEvent as BaseTransferEvent).CachedAmount >= amountFrom && (jt.BusinessEvent as BaseTransferEvent).CachedAmount <= amountTo);
        }
    }
}
