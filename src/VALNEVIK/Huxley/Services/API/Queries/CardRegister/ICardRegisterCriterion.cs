/*
 * Marker criterion for card register queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.CardRegister
{
    public interface ICardRegisterCriterion : ICriterion
    {
    }
}
