/*
 * A business event holding a getter-only list of adjustment lines and an optional reversed event
 * id.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoryAdjustmentEvent : IBusinessEventBase
    {
        IList<IInventoryAdjustmentEventLine> Lines { get; }
        int? ReversedInventoryAdjustmentEventId { get; }
    }
}
