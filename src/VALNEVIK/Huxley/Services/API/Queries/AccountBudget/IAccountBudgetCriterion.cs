/*
 * Marker criterion for account budget queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.AccountBudget
{
    public interface IAccountBudgetCriterion : ICriterion
    {
    }
}
