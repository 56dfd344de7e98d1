/*
 * Matches jobs whose PercentCompleted equals a given value.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.Job
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.Job;

    public class JobPercentageCompleteCriterion : InvocationCriterion<Entities.Job>, IJobCriterion
    {
        public JobPercentageCompleteCriterion(double percentageCompleted)
        {
            // Exact double equality with no tolerance, so 50.0 matches a stored 50.0 but not
            // 49.999.
            _expression = i => i.PercentCompleted == percentageCompleted;
        }
    }
}
