/*
 * Marker criterion for purchase quote queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote
{
    public interface IPurchaseQuoteCriterion : ICriterion
    {
    }
}
