/*
 * Marker criterion for category balance queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.CategoryBalance
{
    public interface ICategoryBalanceCriterion : ICriterion
    {
    }
}
