/*
 * Marker criterion for purchase order templates; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEventTemplate
{
    public interface IPurchaseOrderTemplateCriterion : ICriterion
    {
    }
}
