/*
 * Marker criterion for job balance queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.JobBalance
{
    public interface IJobBalanceCriterion : ICriterion
    {
    }
}
