/*
 * Marker criterion for build item events; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEvent
{
    public interface IBuildItemEventCriterion : ICriterion
    {
    }
}
