/*
 * Marker criterion for category register queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.CategoryRegister
{
    public interface ICategoryRegisterCriterion : ICriterion
    {
    }
}
