/*
 * Cash-flow classification with one member, Default, whose underlying value is 0.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum CashFlowClassification
    {
        Default
    }
}
