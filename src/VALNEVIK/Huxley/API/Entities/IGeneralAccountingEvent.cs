/*
 * A business event contract with a Reverse method and optional creation-rule and reversed-event
 * ids.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGeneralAccountingEvent : IBusinessEventBase
    {
        void Reverse();
        int? BFCreationRuleId { get; set; }
        int? ReversedGeneralAccountingEventId { get; set; }
    }
}
