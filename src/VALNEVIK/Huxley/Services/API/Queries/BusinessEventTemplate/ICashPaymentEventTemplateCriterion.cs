/*
 * Marker criterion for cash payment event templates; only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate
{
    public interface ICashPaymentEventTemplateCriterion : ICriterion
    {
    }
}
