/*
 * Marker criterion for general accounting events; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.BusinessEvent
{
    public interface IGeneralAccountingEventCriterion : ICriterion
    {
    }
}
