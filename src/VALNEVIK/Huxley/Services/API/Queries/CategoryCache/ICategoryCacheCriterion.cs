/*
 * Marker criterion for category cache queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.CategoryCache
{
    public interface ICategoryCacheCriterion : ICriterion
    {
    }
}
