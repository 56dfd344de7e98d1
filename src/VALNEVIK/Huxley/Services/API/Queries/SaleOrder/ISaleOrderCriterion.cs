/*
 * Marker criterion for sale order queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.SaleOrder
{
    public interface ISaleOrderCriterion : ICriterion
    {
    }
}
