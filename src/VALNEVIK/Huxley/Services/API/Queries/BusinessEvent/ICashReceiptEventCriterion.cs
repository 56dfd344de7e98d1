/*
 * Marker criterion for cash receipt events; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEvent
{
    public interface ICashReceiptEventCriterion : ICriterion
    {
    }
}
