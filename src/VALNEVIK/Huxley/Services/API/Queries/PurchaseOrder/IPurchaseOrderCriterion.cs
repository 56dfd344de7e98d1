/*
 * Marker criterion for purchase order queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder
{
    public interface IPurchaseOrderCriterion : ICriterion
    {
    }
}
