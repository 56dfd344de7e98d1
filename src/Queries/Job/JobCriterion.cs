/*
 * Two criteria that filter jobs, one by customer card id and one by the header flag, each storing
 * its lambda in the inherited _expression field.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Job;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Job
{
    public class JobCardIdCriterion : InvocationCriterion<Entities.Job>, IJobCriterion
    {
        public JobCardIdCriterion(int? cardId)
            : base()
        {
            // Because cardId is nullable, the lifted == makes a null cardId match jobs whose
            // CustomerCardId is also null.
            _expression = i => i.CustomerCardId == cardId;
        }
    }

    public class JobIsHeaderCriterion : InvocationCriterion<Entities.Job>, IJobCriterion
    {
        public JobIsHeaderCriterion(bool isHeader)
            : base()
        {
            _expression = i => i.IsHeader == isHeader;
        }
    }
}
