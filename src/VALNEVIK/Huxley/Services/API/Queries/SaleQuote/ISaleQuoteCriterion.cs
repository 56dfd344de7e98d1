/*
 * Marker criterion for sale quote queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.SaleQuote
{
    public interface ISaleQuoteCriterion : ICriterion
    {
    }
}
