/*
 * Matches a business event when any of its journal transactions has any journal line posted to the
 * given account id. The lambda captures that id when the criterion is built.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class HasTransactionsOnAccountCriterion : InvocationCriterion<Entities.BusinessEvent>, IBusinessEventCriterion
    {
        public HasTransactionsOnAccountCriterion(int accountId)
        {
            _expression = e => e.JournalTransaction.Any(jt => jt.JournalLine.Any(jl => jl.AccountRecordId == accountId));
        }
    }
}
