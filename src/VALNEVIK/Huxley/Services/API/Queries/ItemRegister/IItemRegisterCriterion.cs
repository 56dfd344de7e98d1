/*
 * Marker criterion for item register queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.ItemRegister
{
    public interface IItemRegisterCriterion : ICriterion
    {
    }
}
