/*
 * Builds predicates that pick journal transactions by business event and stores them in the
 * inherited _expression field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.JournalTransaction;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.JournalTransaction
{
    public class BusinessEventIdCriterion : InvocationCriterion<Entities.JournalTransaction>, IJournalTransactionCriterion
    {
        public BusinessEventIdCriterion(int? id)
        {
            // With a null id, the predicate matches transactions whose BusinessEvent reference is
            // null; it does not compare BusinessEventId.
            if (id != null)
            {
                _expression = jt => jt.BusinessEventId == id;
            }
            else
            {
                _expression = jt => jt.BusinessEvent == null;
            }
        }

        /// <summary>
        /// The predicate matches when BusinessEventId is in ids, so an empty list matches nothing;
        /// ids is captured by the lambda and read only when the predicate runs.
        /// </summary>
        public BusinessEventIdCriterion(IEnumerable<int> ids)
        {
            _expression = jt => ids.Contains((int)jt.BusinessEventId);
        }
    }
}
