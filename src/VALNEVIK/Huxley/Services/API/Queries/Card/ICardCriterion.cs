/*
 * Marker criterion for card queries; its only member is ICriterion.GetExpression, nothing more.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.Card
{
    public interface ICardCriterion : ICriterion
    {
    }
}
