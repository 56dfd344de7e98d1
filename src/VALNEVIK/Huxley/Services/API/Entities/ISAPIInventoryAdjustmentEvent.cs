/*
 * A business event aggregate root whose only own member is a nullable reversed inventory
 * adjustment event id.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIInventoryAdjustmentEvent : IAggregateRoot, IBusinessEventBase
    {
        int? ReversedInventoryAdjustmentEventId { get; set; }
    }
}
