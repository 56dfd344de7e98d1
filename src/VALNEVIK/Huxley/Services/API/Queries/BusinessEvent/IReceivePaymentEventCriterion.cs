/*
 * Marker criterion for receive payment events; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEvent
{
    public interface IReceivePaymentEventCriterion : ICriterion
    {
    }
}
