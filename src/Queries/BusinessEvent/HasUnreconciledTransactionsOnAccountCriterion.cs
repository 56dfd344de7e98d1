/*
 * Matches a business event when some journal line of some journal transaction is on the given
 * account and has a null ReconciledDate. Both tests must hold on the same line, so a reconciled
 * line on the account plus an unreconciled line elsewhere does not match.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class HasUnreconciledTransactionsOnAccountCriterion : InvocationCriterion<Entities.BusinessEvent>, IBusinessEventCriterion
    {
        public HasUnreconciledTransactionsOnAccountCriterion(int accountId)
        {
            _expression = e => 
                e.JournalTransaction.Any( 
                    jt => jt.JournalLine.Any(
                        jl => jl.AccountRecordId == accountId && jl.ReconciledDate == null));

        }
    }
}
